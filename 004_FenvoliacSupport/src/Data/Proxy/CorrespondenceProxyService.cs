/*
 * Fills tag placeholders such as <Phone> in e-mail templates with data from incidents, problems,
 * purchases, changes, service contracts, configuration items and assets, and reads stored
 * correspondence and attachments through stored procedures. Every ReplaceTagsWithValues overload
 * first calls an ExtractTags overload, which scans the body with FindCandidateTags and keeps the
 * tags known to the DynamicQueryBuilder tag map or starting with a custom-field prefix. The
 * incident path runs one batched text query and reads values from its result tables. The other
 * record types build a load span from the tag list, reload the record and map each lowercased tag
 * to a property, a rendered history or an HTML table. Each value is passed through
 * HtmlUtility.EscapeString and replaced in the body, in encoded form when the body is
 * HTML-encoded. ExtractTags also fills the instance's custom-field caches, so it must run before
 * any custom-field getter reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Fenvolia.Collections;
using Fenvolia.Data.Access;
using Fenvolia.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Utilities;
using WebControls = System.Web.UI.WebControls;

namespace Fenvolia.cSupport.Data.Proxy
{
    /// <summary>
    /// Reads stored correspondence and fills e-mail templates with record data.
    /// </summary>
    public class CorrespondenceProxyService : DataProxyService
    {
        /// <summary>
        /// Two-cell row used by every detail-table builder through AppendFormat or string.Format:
        /// {0} is the label and {1} the value. The &amp;nbsp; after the label keeps the first cell
        /// from being empty when the label is blank. For example ("Tag:", "T-9") gives
        /// "&lt;tr&gt;&lt;td&gt;Tag:&amp;nbsp;&lt;/td&gt;&lt;td&gt;T-9&lt;/td&gt;&lt;/tr&gt;", and
        /// ("", "") gives the blank spacer row written after each item.
        /// </summary>
        private const string DetailRowFormat = "<tr><td>{0}&nbsp;</td><td>{1}</td></tr>";
        /// <summary>
        /// {0} appears twice, so the same URL is both the href and the visible link text.
        /// </summary>
        private const string LinkFormat = "<a href=\"{0}\">{0}</a>";
        /// <summary>
        /// Marker string returned by the DataSet-backed helpers when their query was not part of
        /// the batch. The incident loop compares each such result with it and uses continue, so the
        /// tag text stays in the body instead of being blanked.
        /// </summary>
        private const string DontReplace = "dontreplace";

        /// <summary>
        /// Custom-field caches for four record types. ExtractTags fills each one lazily, on the
        /// first matching custom-field tag, when it is still null. The getters read Tables[0] of
        /// these DataSets. Nothing in this class sets them back to null, so an instance keeps the
        /// values it loaded first.
        /// </summary>
        private DataSet problemCustomFields;
        private DataSet changeCustomFields;
        private DataSet purchaseCustomFields;
        private DataSet serviceContractCustomFields;
        /// <summary>
        /// Same lazy cache for configuration items and assets, held as collections rather than
        /// DataSets. ExtractTags fills them and FindCandidateTags is not involved. They are tested
        /// with ReferenceEquals rather than ==.
        /// </summary>
        private CustomFieldValueCollection configurationItemCustomFields;
        private CustomFieldValueCollection assetCustomFields;

        /// <summary>
        /// Holds no state of its own. The das data-access object comes from DataProxyService and is
        /// shared by every query method below.
        /// </summary>
        public CorrespondenceProxyService()
        {
        }

        #region Correspondence

        public DataSet GetCorrespondenceForCustomer(int custID)
        {
            return GetCorrespondence(custID, "GET_CORRESPONDENCE_CUSTOMER");
        }

        public DataSet GetCorrespondenceForCompany(int companyIdentifier)
        {
            return GetCorrespondence(companyIdentifier, "GET_CORRESPONDENCE_FOR_COMPANY");
        }

        public DataSet GetCorrespondenceForIncident(int incidentID)
        {
            return GetCorrespondence(incidentID, "GET_CORRESPONDENCE_INCIDENT");
        }

        /// <summary>
        /// Returns null for identifier 0 without touching the database. Callers must handle a null
        /// DataSet as well as an empty one.
        /// </summary>
        private DataSet GetCorrespondence(int identifier, string procedureName)
        {
            if (identifier == 0)
            {
                return null;
            }
            DataSet correspondence = null;
            // The identifier is bound as a 4-byte int input parameter named @id, the name each
            // correspondence procedure receives.
            das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, identifier);
            // The result rows are placed in a table named EMAIL_MESSAGE inside the returned
            // DataSet.
            das.Execute(CommandType.StoredProcedure, procedureName, "EMAIL_MESSAGE", out correspondence);
            // Parameters are cleared after each execute because the same das object serves every
            // query in this class. A parameter left behind would be sent with the next procedure
            // call.
            das.ClearParameters();
            return correspondence;
        }

        /// <summary>
        /// Both attachment lookups share GetAttachment. They differ in the procedure they call and
        /// in the name given to the result table, EMAIL_ATTACHMENTS for messages and
        /// EMAIL_ATTACHMENT_TEMPLATE for templates.
        /// </summary>
        public DataSet GetAttachmentFromEmailMessageForDownload(int attachmentID)
        {
            return GetAttachment(attachmentID, "GET_CORRESPONDENCE_EMAIL_ATTACHMENT_FOR_DOWNLOAD", "EMAIL_ATTACHMENTS");
        }

        public DataSet GetAttachmentFromEmailTemplateForDownload(int attachmentID)
        {
            return GetAttachment(attachmentID, "GET_CORRESPONDENCE_TEMPLATE_ATTACHMENT_FOR_DOWNLOAD", "EMAIL_ATTACHMENT_TEMPLATE");
        }

        /// <summary>
        /// Unlike GetCorrespondence, this has no zero guard: any attachmentID, including 0, is sent
        /// to the procedure. It follows the same add, execute, clear order on das.
        /// </summary>
        private DataSet GetAttachment(int attachmentID, string procedureName, string tableName)
        {
            DataSet attachment;
            das.AddParameter("@attachmentID", ParameterDirection.Input, ParameterType.Int, 4, attachmentID);
            das.Execute(CommandType.StoredProcedure, procedureName, tableName, out attachment);
            das.ClearParameters();
            return attachment;
        }

        #endregion

        #region Incident tags

        /// <summary>
        /// Passes an empty notification message, so any &lt;Update Data&gt; tag in the body is
        /// replaced with an empty string.
        /// </summary>
        public string ReplaceTagsWithValues(Incident incident, string body)
        {
            return ReplaceTagsWithValues(incident, body, string.Empty);
        }

        /// <summary>
        /// Reads only the Identifier of the incident it is given. It reloads the incident with just
        /// Customer and Number, because the id-based overload needs the incident number and the
        /// customer identifier.
        /// </summary>
        public string ReplaceTagsWithValues(Incident incident, string body, string notificationMessage)
        {
            IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
            loadSpan.Customer.Load = true;
            loadSpan.Number.Load = true;
            // The reload replaces the parameter. incident.Customer.Identifier on the next line
            // depends on Customer having been included in the span.
            incident = IncidentService.Get(incident.Identifier, loadSpan);
            return ReplaceTagsWithValues(body, incident.Number, incident.Customer.Identifier, incident.Identifier, notificationMessage);
        }

        /// <summary>
        /// Convenience overload with an empty notification message for &lt;Update Data&gt;.
        /// </summary>
        public string ReplaceTagsWithValues(string mailBody, string incidentNumber, int custID, int incidentID)
        {
            return ReplaceTagsWithValues(mailBody, incidentNumber, custID, incidentID, string.Empty);
        }

        /// <summary>
        /// Incident tag replacement works in this order. It extracts the tags, has
        /// DynamicQueryBuilder turn them into one SQL text query, and runs that query once. It then
        /// resolves each tag either from a result table or through a dedicated helper. A tag is
        /// left in the body when its helper returns DontReplace, when &lt;Total Time Worked&gt; has
        /// no incident, or when its column is missing from the result table.
        /// </summary>
        public string ReplaceTagsWithValues(string mailBody, string incidentNumber, int custID, int incidentID, string notificationMessage)
        {
            DataSet results = new DataSet();
            // Passed empty to BuildQuery. It is read below as a map from query name to the index
            // of that query's table in results, so every helper that needs query output looks up
            // its own query name here.
            Hashtable queryTableNumberMap = new Hashtable(9);
            DynamicQueryBuilder queryBuilder = new DynamicQueryBuilder();
            // Keyed by lowercase tag text, for example "<phone>", with a query name as the value.
            // ExtractTags treats a tag as known only when this map has its lowercase form.
            Hashtable tagQueryMap = queryBuilder.GetTagQueryMap();
            // The problem, change, purchase and service contract arguments are fresh instances.
            // ExtractTags adds their custom-field tags only when IsNew is false. Customer and
            // incident custom-field tags are added when custID and incidentID are not -1.
            ArrayList tags = ExtractTags(mailBody, tagQueryMap, custID, incidentID, new Problem(), new Change(), new Purchase(), new ServiceContract());
            // May return an empty string. In that case no query runs, and every helper that looks
            // in results finds no table number for its query name.
            string query = queryBuilder.BuildQuery(tags, incidentNumber, custID, incidentID, queryTableNumberMap);
            // A single "&lt;" anywhere marks the whole body as HTML-encoded. Every tag in this
            // call is then replaced in its encoded form, "&lt;Phone&gt;" rather than "<Phone>".
            // The same test and re-encoding step appear in every ReplaceTagsWithValues overload.
            bool isEncoded = mailBody.Contains("&lt;");

            // An empty query leaves results as the empty DataSet created above instead of running
            // an empty command.
            if (!string.IsNullOrEmpty(query))
            {
                das.Execute(CommandType.Text, query, "INCIDENTS", out results);
            }

            // Tags are handled in first-appearance order, and ExtractTags has already removed
            // exact duplicates. Because string.Replace changes every occurrence, each distinct
            // spelling is looked up once. Spellings that differ only in case, such as <Phone> and
            // <phone>, are separate entries, and each is replaced on its own.
            for (int index = 0; index < tags.Count; index++)
            {
                // tagKey is the lowercase form used for all matching. tag keeps the template's
                // casing because Replace on the body is case-sensitive and must find the exact
                // text.
                string tag = tags[index].ToString().Trim();
                string tagKey = tag.ToLower();
                string value = string.Empty;
                if (isEncoded)
                {
                    tag = EncodeTag(tag);
                }

                // Only for a real incident: with incidentID -1 the tag is skipped and stays in the
                // body. Otherwise the total comes from IncidentProxyService. A total of 45 becomes
                // "45 Minutes".
                if (tagKey.Equals("<total time worked>"))
                {
                    if (incidentID == -1)
                    {
                        continue;
                    }
                    // A new service is created just for this tag. The finally block disposes it
                    // even when the lookup throws. The exception itself still propagates out of
                    // this method.
                    IncidentProxyService incidentService = null;
                    try
                    {
                        incidentService = new IncidentProxyService();
                        value = incidentService.GetTotalTimeWorkedForIncident(incidentID).ToString().Trim() + " Minutes";
                    }
                    finally
                    {
                        if (incidentService != null)
                        {
                            incidentService.Dispose();
                        }
                    }
                }
                else if (tagKey.Equals("<audit history>"))
                {
                    // The helpers in this chain each read the table of their own query. They
                    // return DontReplace when that query is absent from the batch, and an empty
                    // string when it returned no rows.
                    value = GetAuditHistory(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.Equals("<sla history>"))
                {
                    value = GetSlaHistory(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.Equals("<work history>"))
                {
                    value = GetWorkHistory(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.Equals("<customer work history>"))
                {
                    value = GetCustomerWorkHistory(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.Equals("<customer work history latest entry>"))
                {
                    value = GetCustomerWorkHistoryLatestEntry(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.Equals("<next escalation>"))
                {
                    value = GetNextEscalation(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.StartsWith("<incident custom field"))
                {
                    // Custom-field tags are matched by prefix, so "<incident custom field cost
                    // center>" reaches here with the label still inside tagKey.
                    // GetIncidentCustomField strips the prefix.
                    value = GetIncidentCustomField(results, queryTableNumberMap, tagKey);
                }
                else if (tagKey.StartsWith("<customer custom field"))
                {
                    // Same pattern for customer custom fields. The prefix length is the same, 23
                    // characters, as the incident prefix.
                    value = GetCustomerCustomField(results, queryTableNumberMap, tagKey);
                }
                else if (tagKey.Equals("<current date>"))
                {
                    // Uses the server's local time and current culture, so the text format depends
                    // on the host settings.
                    value = DateTime.Now.ToString();
                }
                else if (tagKey.Equals("<url to desktop incident>"))
                {
                    // The incident id is turned into a string and resolved to the desktop URL,
                    // then wrapped as a link whose text is the URL itself.
                    value = string.Format(LinkFormat, UriProvider.GetRepIncidentUrl(incidentID.ToString()));
                }
                else if (tagKey.Equals("<url to mobile desktop incident>"))
                {
                    value = string.Format(LinkFormat, UriProvider.GetMobileRepIncidentUrl(incidentID.ToString()));
                }
                else if (tagKey.Equals("<url to eud incident>"))
                {
                    // The end-user URL also needs the incident number, unlike the desktop and
                    // mobile forms, which use only the id.
                    value = string.Format(LinkFormat, UriProvider.GetUserIncidentUrl(incidentID.ToString(), incidentNumber));
                }
                else if (tagKey.Equals("<category>"))
                {
                    value = GetCategoryValue(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.Equals("<asset details>"))
                {
                    value = GetAssetDetailsValues(results, tagQueryMap, queryTableNumberMap);
                    if (value.Equals(DontReplace))
                    {
                        continue;
                    }
                }
                else if (tagKey.Equals("<approval history>"))
                {
                    // GetIncidentApprovalHistory looks entries up by incident.Number, so a minimal
                    // Incident is built with only Number in its load span.
                    IncidentLoadSpan approvalSpan = new IncidentLoadSpan(false);
                    approvalSpan.Number.Load = true;
                    value = GetIncidentApprovalHistory(new Incident(incidentID, approvalSpan));
                }
                else if (tagKey.Equals("<correspondence history>"))
                {
                    // Built the same way as the approval case, because correspondence history is
                    // also looked up by incident number.
                    IncidentLoadSpan correspondenceSpan = new IncidentLoadSpan(false);
                    correspondenceSpan.Number.Load = true;
                    value = GetIncidentCorrespondenceHistory(new Incident(incidentID, correspondenceSpan));
                }
                else if (tagKey.Equals("<incident service contract>"))
                {
                    // A separate fetch loads only the courtesy flag and the contract name.
                    // GetServiceContractLabel uses these to produce "Courtesy", "None" or the
                    // contract name.
                    IncidentLoadSpan contractSpan = new IncidentLoadSpan(false);
                    contractSpan.IsCourtesyTicket.Load = true;
                    contractSpan.ServiceContract.Name.Load = true;
                    Incident contractIncident = IncidentService.Get(incidentID, contractSpan);
                    value = GetServiceContractLabel(contractIncident.ServiceContract, contractIncident.IsCourtesyTicket);
                }
                else if (tagKey.Equals("<update data>"))
                {
                    // The caller-supplied notification text, empty when one of the shorter
                    // overloads was used.
                    value = notificationMessage;
                }
                else
                {
                    // Fallback for plain field tags. "<sla type>" is read through the "<custom
                    // sla>" entry, so it uses that query and the column "custom sla". The column
                    // name is the key with its angle brackets removed: "<phone>" reads column
                    // "phone".
                    string lookupKey = tagKey.Equals("<sla type>") ? "<custom sla>" : tagKey;
                    string queryName = tagQueryMap[lookupKey].ToString().Trim();
                    // The tag's query was not included in the batch. The tag is replaced with an
                    // empty string at once and the loop moves on, skipping the escape step, which
                    // has nothing to escape.
                    if (queryTableNumberMap[queryName] == null)
                    {
                        mailBody = mailBody.Replace(tag, value);
                        continue;
                    }
                    // Map values are stored as objects and parsed back into the int table index.
                    int tableNumber = int.Parse(queryTableNumberMap[queryName].ToString());
                    string columnName = lookupKey.Replace("<", "").Replace(">", "");
                    DataTable table = results.Tables[tableNumber];
                    // A table with no rows leaves value empty, so the tag is still replaced, with
                    // an empty string.
                    if (table.Rows.Count > 0)
                    {
                        try
                        {
                            // DataColumnCollection lookups ignore case when only one column
                            // matches. A column that is still missing leaves the tag text in the
                            // body.
                            if (table.Columns[columnName] == null)
                            {
                                continue;
                            }
                            // Asset columns can span several rows, one per linked asset. All rows
                            // are joined with ", ", and a blank cell is written as "unspecified".
                            // For example, rows "A", "" and "C" give "A, unspecified, C".
                            if (columnName.StartsWith("asset"))
                            {
                                value = string.Empty;
                                foreach (DataRow row in table.Rows)
                                {
                                    string cellValue = row[columnName].ToString();
                                    value += cellValue.Length > 0 ? cellValue + ", " : "unspecified, ";
                                }
                                if (value.Length > 0)
                                {
                                    // Drops the final ", " added after the last row.
                                    value = value.Substring(0, value.Length - 2);
                                }
                            }
                            else
                            {
                                // Every other column is read from the first row only. Any further
                                // rows are ignored.
                                value = table.Rows[0][columnName].ToString();
                            }
                        }
                        catch
                        {
                            // Any failure while reading the table becomes an empty value, so the
                            // tag is blanked rather than aborting the whole template.
                            value = string.Empty;
                        }
                    }
                }

                // Every value passes through HtmlUtility.EscapeString before substitution,
                // including values built as HTML such as links.
                value = HtmlUtility.EscapeString(value);
                // Replaces every occurrence. When the body is encoded, tag is already in its
                // &lt;…&gt; form, so the encoded text is what gets matched.
                mailBody = mailBody.Replace(tag, value);
            }
            return mailBody;
        }

        #endregion

        #region Problem tags

        /// <summary>
        /// Passes an empty notification message, so &lt;Update Data&gt; is blanked.
        /// </summary>
        public string ReplaceTagsWithValues(Problem problem, string mailBody)
        {
            return ReplaceTagsWithValues(problem, mailBody, string.Empty);
        }

        /// <summary>
        /// Problem templates are resolved from a reloaded Problem entity rather than a batched
        /// query. Any extracted tag that the switch does not handle, for example an incident tag
        /// that is in the shared tag map, keeps an empty value and is replaced with an empty
        /// string.
        /// </summary>
        public string ReplaceTagsWithValues(Problem problem, string mailBody, string notificationMessage)
        {
            DynamicQueryBuilder queryBuilder = new DynamicQueryBuilder();
            Hashtable tagQueryMap = queryBuilder.GetTagQueryMap();
            // Passing -1 for the customer and incident ids keeps their custom-field branches from
            // adding tags. Only problem custom-field tags can load a cache here, and only when the
            // problem is not new.
            ArrayList tags = ExtractTags(mailBody, tagQueryMap, -1, -1, problem, new Change(), new Purchase(), new ServiceContract());
            // Must follow ExtractTags, because the span is switched on only for tags found in the
            // body.
            ProblemLoadSpan loadSpan = GetProblemLoadSpan(mailBody, tags);
            // Only Identifier is read from the argument. After the reload, only the properties
            // enabled in the span hold data from the store.
            problem = ProblemService.Get(problem.Identifier, loadSpan);
            bool isEncoded = mailBody.Contains("&lt;");

            for (int index = 0; index < tags.Count; index++)
            {
                string tag = tags[index].ToString().Trim();
                string tagKey = tag.ToLower();
                string value = string.Empty;
                if (isEncoded)
                {
                    tag = EncodeTag(tag);
                }

                // Matching uses the lowercase key, so template casing does not matter here,
                // although the load span was built with exact-case comparisons.
                switch (tagKey)
                {
                    case "<current date>":
                        value = DateTime.Now.ToString();
                        break;
                    case "<update data>":
                        value = notificationMessage;
                        break;
                    case "<problem audit history>":
                        value = GetProblemAuditHistory(problem);
                        break;
                    case "<problem correspondence history>":
                        value = GetProblemCorrespondenceHistory(problem);
                        break;
                    case "<problem work history>":
                        value = GetProblemWorkHistory(problem);
                        break;
                    case "<url to desktop problem>":
                        value = string.Format(LinkFormat, UriProvider.GetRepProblemUrl(problem));
                        break;
                    case "<url to eud problem>":
                        value = string.Format(LinkFormat, UriProvider.GetUserProblemUrl(problem));
                        break;
                    case "<problem assignee>":
                        // An assignee whose IsNew is true is shown as "Unassigned" instead of an
                        // empty display name.
                        value = problem.Assignee.IsNew ? "Unassigned" : problem.Assignee.DisplayName;
                        break;
                    case "<problem category>":
                        value = problem.Category.ToString();
                        break;
                    case "<problem date opened>":
                        value = problem.CreatedDate.ToString();
                        break;
                    case "<problem date closed>":
                        value = problem.ClosedDate.ToString();
                        break;
                    case "<problem group>":
                        value = problem.Group.Name;
                        break;
                    case "<short description>":
                        value = problem.ShortDescription;
                        break;
                    case "<long description>":
                        value = problem.LongDescription;
                        break;
                    case "<workaround>":
                        value = problem.WorkAround;
                        break;
                    case "<root cause>":
                        value = problem.RootCause;
                        break;
                    case "<problem resolution>":
                        value = problem.Resolution;
                        break;
                    case "<problem priority>":
                        value = problem.Priority.ToString();
                        break;
                    case "<problem previous assignee>":
                        value = problem.PreviousAssignee.DisplayName;
                        break;
                    case "<problem status>":
                        value = problem.Status.Label;
                        break;
                    case "<problem number>":
                        value = problem.Number;
                        break;
                    case "<alt problem number>":
                        value = problem.CustomNumber;
                        break;
                    case "<problem impact>":
                        value = problem.Impact.Name;
                        break;
                    case "<problem urgency>":
                        value = problem.Urgency.Name;
                        break;
                    case "<problem total time worked>":
                        value = problem.TotalTimeWorked.ToString();
                        break;
                    case "<problem assets details>":
                        // Renders the linked assets as an HTML table, one block per asset. Values
                        // are escaped afterwards like every other value.
                        value = GetAssetDetailsTable(problem.Assets);
                        break;
                }

                // Checked after the switch because no case can match a prefix. For a custom-field
                // tag the switch leaves value empty, and this line supplies it.
                if (tagKey.StartsWith("<problem custom field"))
                {
                    value = GetProblemCustomField(tagKey);
                }
                value = HtmlUtility.EscapeString(value);
                mailBody = mailBody.Replace(tag, value);
            }
            return mailBody;
        }

        #endregion

        #region Purchase tags

        /// <summary>
        /// Passes an empty notification message, so &lt;Update Data&gt; is blanked.
        /// </summary>
        public string ReplaceTagsWithValues(Purchase purchase, string mailBody)
        {
            return ReplaceTagsWithValues(purchase, mailBody, string.Empty);
        }

        /// <summary>
        /// Same flow as the problem overload: extract tags, build a span, reload, switch on the
        /// lowercase key, then handle purchase custom fields. Unhandled extracted tags become empty
        /// strings.
        /// </summary>
        public string ReplaceTagsWithValues(Purchase purchase, string mailBody, string notificationMessage)
        {
            DynamicQueryBuilder queryBuilder = new DynamicQueryBuilder();
            Hashtable tagQueryMap = queryBuilder.GetTagQueryMap();
            // Only the purchase is passed as a real entity, so only purchase custom-field tags can
            // fill a cache in ExtractTags, and only when the purchase is not new.
            ArrayList tags = ExtractTags(mailBody, tagQueryMap, -1, -1, new Problem(), new Change(), purchase, new ServiceContract());
            PurchaseLoadSpan loadSpan = GetPurchaseLoadSpan(mailBody, tags);
            purchase = PurchaseService.Get(purchase.Identifier, loadSpan);
            bool isEncoded = mailBody.Contains("&lt;");

            for (int index = 0; index < tags.Count; index++)
            {
                string tag = tags[index].ToString().Trim();
                string tagKey = tag.ToLower();
                string value = string.Empty;
                if (isEncoded)
                {
                    tag = EncodeTag(tag);
                }

                switch (tagKey)
                {
                    case "<current date>":
                        value = DateTime.Now.ToString();
                        break;
                    case "<update data>":
                        value = notificationMessage;
                        break;
                    case "<purchase audit history>":
                        value = GetPurchaseAuditHistory(purchase);
                        break;
                    case "<purchase author>":
                        value = purchase.Author.DisplayName;
                        break;
                    case "<purchase correspondence history>":
                        value = GetPurchaseCorrespondenceHistory(purchase);
                        break;
                    case "<purchase work history>":
                        value = GetPurchaseWorkHistory(purchase);
                        break;
                    case "<customer work history>":
                        value = GetPurchaseCustomerWorkHistory(purchase);
                        break;
                    case "<customer work history latest entry>":
                        {
                            // The span constructed with true is then extended with the owner's
                            // display name. GetLatestEntry returns an entry whose IsNew flag is
                            // true when there is nothing to show, and that case produces an empty
                            // value.
                            PurchaseCustomerWorkHistoryLoadSpan latestSpan = new PurchaseCustomerWorkHistoryLoadSpan(true);
                            latestSpan.Owner.DisplayName.Load = true;
                            PurchaseCustomerWorkHistory latestEntry = PurchaseCustomerWorkHistoryService.GetLatestEntry(latestSpan, purchase);
                            value = latestEntry.IsNew ? string.Empty : GetCustomerWorkHistoryLatestEntry((IHistoryContainer)latestEntry);
                            break;
                        }
                    case "<purchase approval history>":
                        value = GetPurchaseApprovalHistory(purchase);
                        break;
                    case "<url to desktop purchase>":
                        value = string.Format(LinkFormat, UriProvider.GetRepPurchaseUrl(purchase));
                        break;
                    case "<url to eud purchase>":
                        value = string.Format(LinkFormat, UriProvider.GetUserPurchaseUrl(purchase));
                        break;
                    case "<purchase date created>":
                        value = purchase.CreatedDate.ToString();
                        break;
                    case "<purchase short description>":
                        value = purchase.ShortDescription;
                        break;
                    case "<purchase comments>":
                        value = purchase.Comments;
                        break;
                    case "<purchase status>":
                        value = purchase.Status.Label;
                        break;
                    case "<purchase number>":
                        value = purchase.Number;
                        break;
                    case "<alt purchase number>":
                        value = purchase.CustomNumber;
                        break;
                    case "<purchase request number>":
                        value = purchase.RequestNumber;
                        break;
                    case "<requested by>":
                        // The three person tags share GetPurchasePersonTable. It handles a null
                        // entity, a support representative and a customer differently.
                        value = GetPurchasePersonTable(purchase.RequestedByEntity);
                        break;
                    case "<recipient>":
                        value = GetPurchasePersonTable(purchase.RecipientEntity);
                        break;
                    case "<bill to>":
                        value = GetPurchasePersonTable(purchase.BillToEntity);
                        break;
                    case "<purchase assets details>":
                        value = GetAssetDetailsTable(purchase.Assets);
                        break;
                    case "<vendors>":
                        // Produces a comma-separated vendor list with each vendor written once.
                        value = GetVendorList(purchase);
                        break;
                    case "<purchase line items>":
                        // Produces an HTML table of products with a currency total.
                        value = GetPurchaseLineItems(purchase);
                        break;
                }

                if (tagKey.StartsWith("<purchase custom field"))
                {
                    value = GetPurchaseCustomField(tagKey);
                }
                value = HtmlUtility.EscapeString(value);
                mailBody = mailBody.Replace(tag, value);
            }
            return mailBody;
        }

        /// <summary>
        /// Builds a comma-separated list of vendors. A vendor is skipped when its VendorName
        /// already appears anywhere in the text built so far. The match is by substring, so a name
        /// contained in text already appended also counts as present. For vendor names Acme, Acme,
        /// Bolt: index 0 appends Acme's name-and-type text plus ", ", index 1 appends nothing, and
        /// index 2 appends Bolt's text with no comma because it is last.
        /// </summary>
        private string GetVendorList(Purchase purchase)
        {
            StringBuilder vendors = new StringBuilder();
            int lastIndex = purchase.PurchaseProducts.Count - 1;
            for (int index = 0; index < purchase.PurchaseProducts.Count; index++)
            {
                bool appended = false;
                // The test uses VendorName, but the text appended is VendorNameAndType, so later
                // checks search within the longer name-and-type strings.
                if (!vendors.ToString().Contains(purchase.PurchaseProducts[index].VendorProduct.VendorName))
                {
                    vendors.Append(purchase.PurchaseProducts[index].VendorProduct.VendorNameAndType);
                    appended = true;
                }
                // A separator follows each appended vendor except at the last index. When the last
                // product is a duplicate, the text ends in ", ", which the block below removes.
                if (index != lastIndex && appended)
                {
                    vendors.Append(", ");
                }
            }
            // A trailing space can only come from the ", " separator here, so removing the last
            // two characters takes off exactly that separator.
            if (vendors.Length > 0 && vendors[vendors.Length - 1] == ' ')
            {
                vendors.Remove(vendors.Length - 2, 2);
            }
            return vendors.ToString();
        }

        /// <summary>
        /// Builds an ASP.NET Table control and renders it to an HTML string. With no products the
        /// table has no rows, and only the empty table markup is rendered.
        /// </summary>
        private string GetPurchaseLineItems(Purchase purchase)
        {
            WebControls.Table table = new WebControls.Table();
            if (purchase.PurchaseProducts.Count > 0)
            {
                decimal total = 0.0m;
                // The header row is the only row with underlined text.
                table.Rows.Add(GetTableRow(new List<string> { "Vendor", "Product", "Comments", "Quantity", "Rate", "Amount" }, true));
                foreach (PurchaseProduct product in purchase.PurchaseProducts)
                {
                    List<string> cells = new List<string>();
                    cells.Add(product.VendorProduct.VendorName);
                    cells.Add(product.VendorProduct.ProductName);
                    cells.Add(product.Comments);
                    // Received over ordered quantity, for example 2 received of 5 gives "2/5".
                    cells.Add(string.Format("{0}/{1}", product.QuantityReceivedConverted, product.QuantityConverted));
                    // {0:C} formats in the current culture's currency, so the symbol and
                    // separators depend on the host.
                    cells.Add(string.Format("{0:C}", product.Rate));
                    cells.Add(string.Format("{0:C}", product.Amount));
                    table.Rows.Add(GetTableRow(cells, false));
                    // GetTableRow puts a spacer cell between each pair of values, so six values
                    // make eleven cells (values at 0, 2, 4, 6, 8, 10). Cell 8 is the Rate value,
                    // which is right-aligned.
                    table.Rows[table.Rows.Count - 1].Cells[8].HorizontalAlign = WebControls.HorizontalAlign.Right;
                    // Sums Amount, not Rate × quantity, so the total matches the Amount column.
                    // Amounts 10.00 and 5.50 give "Total: " followed by 15.50 in the culture's
                    // currency format.
                    total += product.Amount;
                }
                // Five empty leading values put the total in the sixth column, under Amount.
                List<string> totalRow = new List<string> { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                totalRow.Add(string.Format("Total: {0:C}", total));
                table.Rows.Add(GetTableRow(totalRow, false));
            }

            // The control is rendered into an in-memory writer, and Flush ensures all buffered
            // output reaches the StringWriter before it is read.
            StringWriter output = new StringWriter();
            System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(output);
            table.RenderControl(writer);
            writer.Flush();
            // The rendered markup goes through HtmlUtility.EscapeStringEmpty here. The caller then
            // passes it through EscapeString as well.
            return HtmlUtility.EscapeStringEmpty(output.ToString());
        }

        /// <summary>
        /// Turns a list of strings into a TableRow, adding a 1-pixel spacer cell after each value
        /// except the last, so n values yield 2n − 1 cells.
        /// </summary>
        private WebControls.TableRow GetTableRow(List<string> columnValues, bool underLine)
        {
            WebControls.TableRow row = new WebControls.TableRow();
            for (int index = 0; index < columnValues.Count; index++)
            {
                WebControls.TableCell cell = new WebControls.TableCell();
                // Every value cell gets a 1% width, and the spacers a fixed 1 pixel.
                cell.Width = WebControls.Unit.Percentage(1d);
                cell.Text = columnValues[index];
                cell.Font.Underline = underLine;
                row.Cells.Add(cell);
                if (index != columnValues.Count - 1)
                {
                    WebControls.TableCell spacer = new WebControls.TableCell();
                    spacer.Width = WebControls.Unit.Pixel(1);
                    // The spacer's text is "&nbsp" without a closing semicolon, and it is set as
                    // raw cell text.
                    spacer.Text = "&nbsp";
                    row.Cells.Add(spacer);
                }
            }
            return row;
        }

        #endregion

        #region Change tags

        /// <summary>
        /// Passes an empty notification message, so &lt;Update Data&gt; is blanked.
        /// </summary>
        public string ReplaceTagsWithValues(Change change, string mailBody)
        {
            return ReplaceTagsWithValues(change, mailBody, string.Empty);
        }

        /// <summary>
        /// Same flow as the problem overload, with extra cases that read the change's customer
        /// fields. Tags that no case handles become empty strings.
        /// </summary>
        public string ReplaceTagsWithValues(Change change, string mailBody, string notificationMessage)
        {
            DynamicQueryBuilder queryBuilder = new DynamicQueryBuilder();
            Hashtable tagQueryMap = queryBuilder.GetTagQueryMap();
            // Only the change is passed as a real entity, so only change custom-field tags can
            // fill a cache here.
            ArrayList tags = ExtractTags(mailBody, tagQueryMap, -1, -1, new Problem(), change, new Purchase(), new ServiceContract());
            ChangeLoadSpan loadSpan = GetChangeLoadSpan(mailBody, tags);
            change = ChangeService.Get(change.Identifier, loadSpan);
            bool isEncoded = mailBody.Contains("&lt;");

            for (int index = 0; index < tags.Count; index++)
            {
                string tag = tags[index].ToString().Trim();
                string tagKey = tag.ToLower();
                string value = string.Empty;
                if (isEncoded)
                {
                    tag = EncodeTag(tag);
                }

                switch (tagKey)
                {
                    case "<current date>":
                        value = DateTime.Now.ToString();
                        break;
                    case "<update data>":
                        value = notificationMessage;
                        break;
                    case "<change audit history>":
                        value = GetChangeAuditHistory(change);
                        break;
                    case "<change approval history>":
                        value = GetChangeApprovalHistory(change);
                        break;
                    case "<change correspondence history>":
                        value = GetChangeCorrespondenceHistory(change);
                        break;
                    case "<change sla history>":
                        value = GetChangeSLAHistory(change);
                        break;
                    case "<change work history>":
                        value = GetChangeWorkHistory(change);
                        break;
                    case "<url to desktop change>":
                        value = string.Format(LinkFormat, UriProvider.GetRepChangeUrl(change));
                        break;
                    case "<url to eud change>":
                        value = string.Format(LinkFormat, UriProvider.GetUserChangeUrl(change));
                        break;
                    case "<change assignee>":
                        // An assignee whose IsNew is true is shown as "Unassigned".
                        value = change.Assignee.IsNew ? "Unassigned" : change.Assignee.DisplayName;
                        break;
                    case "<change category>":
                        value = change.Category.ToString();
                        break;
                    case "<change date opened>":
                        value = change.CreatedDate.ToString();
                        break;
                    case "<change date closed>":
                        value = change.ClosedDate.ToString();
                        break;
                    case "<change authorization date>":
                        value = change.AuthorizationDate.ToString();
                        break;
                    case "<scheduled implementation date>":
                        value = change.ScheduleImplementationDate.ToString();
                        break;
                    case "<change actual implementation date>":
                        value = change.ActualImplementationDate.ToString();
                        break;
                    case "<review date>":
                        value = change.ReviewDate.ToString();
                        break;
                    case "<due date>":
                        value = change.DueDate.ToString();
                        break;
                    case "<change group>":
                        value = change.Group.Name;
                        break;
                    case "<change description>":
                        value = change.Description;
                        break;
                    case "<change results>":
                        value = change.Results;
                        break;
                    case "<change reason>":
                        value = change.Reason;
                        break;
                    case "<change type>":
                        value = change.ChangeType.ToString();
                        break;
                    case "<change priority>":
                        value = change.Priority.ToString();
                        break;
                    case "<change previous assignee>":
                        value = change.PreviousAssignee.DisplayName;
                        break;
                    case "<change status>":
                        value = change.Status.Label;
                        break;
                    case "<change number>":
                        value = change.Number;
                        break;
                    case "<alt change number>":
                        value = change.CustomNumber;
                        break;
                    case "<change impact>":
                        value = change.Impact.Name;
                        break;
                    case "<change urgency>":
                        value = change.Urgency.Name;
                        break;
                    case "<change total time worked>":
                        value = change.TotalTimeWorked.ToString();
                        break;
                    case "<change assets details>":
                        value = GetAssetDetailsTable(change.Assets);
                        break;
                    case "<comments>":
                        // These cases read through change.Customer. The load span enables each
                        // customer property only when its exact-case tag, such as <Phone>, is in
                        // the list.
                        value = change.Customer.Comments;
                        break;
                    case "<company>":
                        value = change.Customer.Company.Name;
                        break;
                    case "<customer id>":
                        value = change.Customer.Identifier.ToString();
                        break;
                    case "<department>":
                        value = change.Customer.Department;
                        break;
                    case "<email>":
                        value = change.Customer.EmailAddress;
                        break;
                    case "<first name>":
                        value = change.Customer.FirstName;
                        break;
                    case "<last name>":
                        value = change.Customer.LastName;
                        break;
                    case "<location>":
                        value = change.Customer.Location;
                        break;
                    case "<manager>":
                        value = change.Customer.Manager;
                        break;
                    case "<phone>":
                        value = change.Customer.Phone;
                        break;
                    case "<sla type>":
                        // <SLA Type> shows the escalation type of the customer's SLA, and <Custom
                        // SLA> shows its name. Each has its own load flag in GetChangeLoadSpan.
                        value = change.Customer.ServiceLevelAgreement.EscalationType.ToString();
                        break;
                    case "<custom sla>":
                        value = change.Customer.ServiceLevelAgreement.Name;
                        break;
                    case "<title>":
                        value = change.Customer.Title;
                        break;
                    case "<customer name>":
                        value = change.Customer.DisplayName;
                        break;
                    case "<customer work history>":
                        value = GetChangeCustomerWorkHistory(change);
                        break;
                    case "<customer work history latest entry>":
                        {
                            // The span constructed with true is then extended with the owner's
                            // display name. An entry whose IsNew is true yields an empty value.
                            ChangeCustomerWorkHistoryLoadSpan latestSpan = new ChangeCustomerWorkHistoryLoadSpan(true);
                            latestSpan.Owner.DisplayName.Load = true;
                            ChangeCustomerWorkHistory latestEntry = ChangeCustomerWorkHistoryService.GetLatestEntry(latestSpan, change);
                            value = latestEntry.IsNew ? string.Empty : GetCustomerWorkHistoryLatestEntry((IHistoryContainer)latestEntry);
                            break;
                        }
                    case "<change conversion date>":
                        value = change.ConversionDate.ToString();
                        break;
                    case "<change service contract>":
                        // A courtesy change shows "Courtesy" whatever its contract is. Otherwise a
                        // contract whose IsNew is true shows "None".
                        value = GetServiceContractLabel(change.ServiceContract, change.IsCourtesyTicket);
                        break;
                }

                if (tagKey.StartsWith("<change custom field"))
                {
                    value = GetChangeCustomField(tagKey);
                }
                value = HtmlUtility.EscapeString(value);
                mailBody = mailBody.Replace(tag, value);
            }
            return mailBody;
        }

        #endregion

        #region Service contract tags

        /// <summary>
        /// Passes an empty notification message, so &lt;Update Data&gt; is blanked.
        /// </summary>
        public string ReplaceTagsWithValues(ServiceContract serviceContract, string mailBody)
        {
            return ReplaceTagsWithValues(serviceContract, mailBody, string.Empty);
        }

        /// <summary>
        /// Same flow as the other entity overloads, with tables for assets, customers, companies
        /// and contacts.
        /// </summary>
        public string ReplaceTagsWithValues(ServiceContract serviceContract, string mailBody, string notificationMessage)
        {
            DynamicQueryBuilder queryBuilder = new DynamicQueryBuilder();
            Hashtable tagQueryMap = queryBuilder.GetTagQueryMap();
            // Only the service contract is passed as a real entity, so only its custom-field tags
            // can fill a cache here.
            ArrayList tags = ExtractTags(mailBody, tagQueryMap, -1, -1, new Problem(), new Change(), new Purchase(), serviceContract);
            ServiceContractLoadSpan loadSpan = GetServiceContractLoadSpan(mailBody, tags);
            serviceContract = ServiceContractService.Get(serviceContract.Identifier, loadSpan);
            bool isEncoded = mailBody.Contains("&lt;");

            for (int index = 0; index < tags.Count; index++)
            {
                string tag = tags[index].ToString().Trim();
                string tagKey = tag.ToLower();
                string value = string.Empty;
                if (isEncoded)
                {
                    tag = EncodeTag(tag);
                }

                switch (tagKey)
                {
                    case "<current date>":
                        value = DateTime.Now.ToString();
                        break;
                    case "<update data>":
                        value = notificationMessage;
                        break;
                    case "<service contract audit history>":
                        value = GetServiceContractAuditHistory(serviceContract);
                        break;
                    case "<service contract correspondence history>":
                        value = GetServiceContractCorrespondenceHistory(serviceContract);
                        break;
                    case "<url to desktop service contract>":
                        value = string.Format(LinkFormat, UriProvider.GetRepServiceContractUrl(serviceContract));
                        break;
                    case "<url to eud service contract>":
                        value = string.Format(LinkFormat, UriProvider.GetUserServiceContractUrl(serviceContract));
                        break;
                    case "<service contract comments>":
                        value = serviceContract.Comments;
                        break;
                    case "<service contract contract id>":
                        value = serviceContract.ContractID;
                        break;
                    case "<service contract date created>":
                        value = serviceContract.CreatedDate.ToString();
                        break;
                    case "<service contract date expired>":
                        value = serviceContract.ExpiredDate.ToString();
                        break;
                    case "<service contract author>":
                        value = serviceContract.Author.DisplayName;
                        break;
                    case "<service contract number>":
                        value = serviceContract.Number;
                        break;
                    case "<alt service contract number>":
                        value = serviceContract.CustomNumber;
                        break;
                    case "<service contract name>":
                        value = serviceContract.Name;
                        break;
                    case "<service contract type>":
                        value = serviceContract.ContractType.ToString();
                        break;
                    case "<service contract duration count>":
                        value = serviceContract.DurationCount.ToString();
                        break;
                    case "<service contract duration count type>":
                        value = serviceContract.DurationCountType.ToString();
                        break;
                    case "<service contract duration end>":
                        value = serviceContract.DurationEnd.ToString();
                        break;
                    case "<service contract duration start>":
                        value = serviceContract.DurationStart.ToString();
                        break;
                    case "<service contract expiration reminder enabled>":
                        // The boolean is written as "yes" or "no", not True or False.
                        value = serviceContract.EnableAutomatedReminder ? "yes" : "no";
                        break;
                    case "<service contract status>":
                        value = serviceContract.Status.Label;
                        break;
                    case "<service contract assets details>":
                        value = GetAssetDetailsTable(serviceContract.Assets);
                        break;
                    case "<service contract customers>":
                        value = GetCustomerDetailsTable(serviceContract.Customers);
                        break;
                    case "<service contract companies>":
                        value = GetCompanyDetailsTable(serviceContract.Companies);
                        break;
                    case "<service contract external contacts>":
                        // The external and internal contact tags each merge three collections
                        // (customers, companies, representatives) into one table sorted by display
                        // name.
                        value = GetContactsDetailsTable(serviceContract.CustomerExternalContacts, serviceContract.CompanyExternalContacts, serviceContract.SupportRepresentativeExternalContacts);
                        break;
                    case "<service contract internal contacts>":
                        value = GetContactsDetailsTable(serviceContract.CustomerInternalContacts, serviceContract.CompanyInternalContacts, serviceContract.SupportRepresentativeInternalContacts);
                        break;
                }

                if (tagKey.StartsWith("<service contract custom field"))
                {
                    value = GetServiceContractCustomField(tagKey);
                }
                value = HtmlUtility.EscapeString(value);
                mailBody = mailBody.Replace(tag, value);
            }
            return mailBody;
        }

        #endregion

        #region Configuration item tags

        /// <summary>
        /// Passes an empty notification message, so &lt;Update Data&gt; is blanked.
        /// </summary>
        public string ReplaceTagsWithValues(ConfigurationItem configurationItem, string mailBody)
        {
            return ReplaceTagsWithValues(configurationItem, mailBody, string.Empty);
        }

        /// <summary>
        /// Uses the configuration-item ExtractTags overload, which recognises only tags in the tag
        /// map and configuration item custom-field tags.
        /// </summary>
        public string ReplaceTagsWithValues(ConfigurationItem configurationItem, string mailBody, string notificationMessage)
        {
            DynamicQueryBuilder queryBuilder = new DynamicQueryBuilder();
            Hashtable tagQueryMap = queryBuilder.GetTagQueryMap();
            ArrayList tags = ExtractTags(mailBody, tagQueryMap, configurationItem);
            ConfigurationItemLoadSpan loadSpan = GetConfigurationItemLoadSpan(mailBody, tags);
            configurationItem = ConfigurationItemService.Get(configurationItem.Identifier, loadSpan);
            bool isEncoded = mailBody.Contains("&lt;");

            for (int index = 0; index < tags.Count; index++)
            {
                string tag = tags[index].ToString().Trim();
                string tagKey = tag.ToLower();
                string value = string.Empty;
                if (isEncoded)
                {
                    tag = EncodeTag(tag);
                }

                switch (tagKey)
                {
                    case "<current date>":
                        value = DateTime.Now.ToString();
                        break;
                    case "<update data>":
                        value = notificationMessage;
                        break;
                    case "<configuration item associated item>":
                        value = configurationItem.AssociatedItemDisplayName;
                        break;
                    case "<configuration item audit history>":
                        value = GetConfigurationItemAuditHistory(configurationItem);
                        break;
                    case "<configuration item correspondence history>":
                        value = GetConfigurationItemCorrespondenceHistory(configurationItem);
                        break;
                    case "<configuration item comments>":
                        value = configurationItem.Comments;
                        break;
                    case "<configuration item description>":
                        value = configurationItem.Description;
                        break;
                    case "<configuration item hours of operation>":
                        // GetConfigurationItemLoadSpan loads every weekday's start and end times
                        // for this tag, not just a single field.
                        value = configurationItem.HoursOfOperation;
                        break;
                    case "<configuration item location>":
                        value = configurationItem.Location;
                        break;
                    case "<configuration item maintenance>":
                        value = configurationItem.MaintenanceEndDate.ToString();
                        break;
                    case "<configuration item name>":
                        value = configurationItem.Name;
                        break;
                    case "<configuration item owner>":
                        value = configurationItem.PrimaryOwnerDisplayName;
                        break;
                    case "<configuration item source>":
                        value = configurationItem.Source.ToString();
                        break;
                    case "<configuration item status>":
                        value = configurationItem.Status.Label;
                        break;
                    case "<configuration item type>":
                        value = configurationItem.Type.Name;
                        break;
                    case "<configuration item vendor>":
                        value = configurationItem.VendorDisplayName;
                        break;
                    case "<configuration item warranty>":
                        value = configurationItem.WarrantyEndDate.ToString();
                        break;
                    case "<configuration item work history>":
                        value = GetConfigurationItemWorkHistory(configurationItem);
                        break;
                    case "<url to desktop configuration item>":
                        value = string.Format(LinkFormat, UriProvider.GetRepConfigurationItemUrl(configurationItem));
                        break;
                    case "<configuration item lease>":
                        value = configurationItem.LeaseEndDate.ToString();
                        break;
                }

                if (tagKey.StartsWith("<configuration item custom field"))
                {
                    value = GetConfigurationItemCustomField(tagKey);
                }
                value = HtmlUtility.EscapeString(value);
                mailBody = mailBody.Replace(tag, value);
            }
            return mailBody;
        }

        #endregion

        #region Asset tags

        /// <summary>
        /// Passes an empty notification message. The asset switch has no &lt;Update Data&gt; case,
        /// so such a tag is blanked like any other unhandled tag.
        /// </summary>
        public string ReplaceTagsWithValues(Asset asset, string mailBody)
        {
            return ReplaceTagsWithValues(asset, mailBody, string.Empty);
        }

        /// <summary>
        /// Asset tags mostly depend on the asset type. Optional fields are gated by bits of
        /// Type.OptionalFields, and the unit tags by IsInventoryType. When the gate is off, value
        /// stays empty and the tag is blanked.
        /// </summary>
        public string ReplaceTagsWithValues(Asset asset, string mailBody, string notificationMessage)
        {
            DynamicQueryBuilder queryBuilder = new DynamicQueryBuilder();
            Hashtable tagQueryMap = queryBuilder.GetTagQueryMap();
            // Only asset custom-field tags can fill a cache here, and only when the asset is not
            // new.
            ArrayList tags = ExtractTags(mailBody, tagQueryMap, asset);
            AssetLoadSpan loadSpan = GetAssetLoadSpan(mailBody, tags);
            asset = AssetService.Get(asset.Identifier, loadSpan);
            bool isEncoded = mailBody.Contains("&lt;");

            for (int index = 0; index < tags.Count; index++)
            {
                string tag = tags[index].ToString().Trim();
                string tagKey = tag.ToLower();
                string value = string.Empty;
                if (isEncoded)
                {
                    tag = EncodeTag(tag);
                }

                switch (tagKey)
                {
                    case "<current date>":
                        value = DateTime.Now.ToString();
                        break;
                    case "<url to desktop asset>":
                        value = string.Format(LinkFormat, UriProvider.GetRepAssetUrl(asset));
                        break;
                    case "<asset associated configuration item>":
                        value = asset.AssociatedConfigurationItem.DisplayName;
                        break;
                    case "<asset audit history>":
                        value = GetAssetAuditHistory(asset);
                        break;
                    case "<asset comments>":
                        // Each optional-field case tests one bit of Type.OptionalFields. For a
                        // type whose value is 6, 6 & 64 is 0, so <Asset Comments> becomes empty. 6
                        // & 2 and 6 & 4 are non-zero, so <Model> and <Manufacturer> are filled.
                        if ((asset.Type.OptionalFields & 64) > 0)
                        {
                            value = asset.Comments;
                        }
                        break;
                    case "<asset location>":
                        if ((asset.Type.OptionalFields & 128) > 0)
                        {
                            value = asset.Location;
                        }
                        break;
                    case "<maintenance expiration date>":
                        value = asset.MaintenanceEndDate.ToString();
                        break;
                    case "<manufacturer>":
                        if ((asset.Type.OptionalFields & 4) > 0)
                        {
                            value = asset.Manufacturer;
                        }
                        break;
                    case "<model>":
                        if ((asset.Type.OptionalFields & 2) > 0)
                        {
                            value = asset.Model;
                        }
                        break;
                    case "<asset name>":
                        value = asset.Name;
                        break;
                    case "<asset purchase date>":
                        if ((asset.Type.OptionalFields & 32) > 0)
                        {
                            value = asset.PurchaseDate.ToString();
                        }
                        break;
                    case "<serial number>":
                        if ((asset.Type.OptionalFields & 16) > 0)
                        {
                            value = asset.SerialNumber;
                        }
                        break;
                    case "<asset service contracts>":
                        // Lists only the names of the linked contracts. The load span loads just
                        // ServiceContracts.Name for this tag.
                        value = GetServiceContractDetailsTable(asset.ServiceContracts);
                        break;
                    case "<asset source>":
                        value = asset.Source.ToString();
                        break;
                    case "<tag number>":
                        if ((asset.Type.OptionalFields & 8) > 0)
                        {
                            value = asset.TagNumber;
                        }
                        break;
                    case "<asset type>":
                        value = asset.Type.Type;
                        break;
                    case "<warranty expiration date>":
                        value = asset.WarrantyEndDate.ToString();
                        break;
                    case "<unit count>":
                        // The four unit tags are filled only for inventory types. Other types
                        // blank them.
                        if (asset.Type.IsInventoryType)
                        {
                            // Fixed two decimals: a count of 3 gives "3.00", and 2.456 gives
                            // "2.46".
                            value = string.Format("{0:0.00}", asset.UnitCount);
                        }
                        break;
                    case "<unit cost>":
                        if (asset.Type.IsInventoryType)
                        {
                            value = string.Format("{0:C}", asset.ItemCostPrice);
                        }
                        break;
                    case "<unit list price>":
                        if (asset.Type.IsInventoryType)
                        {
                            value = string.Format("{0:C}", asset.ItemListPrice);
                        }
                        break;
                    case "<unit label>":
                        if (asset.Type.IsInventoryType)
                        {
                            value = asset.UnitLabel;
                        }
                        break;
                    case "<asset owners>":
                        // Owners are gated by the same bit mask as the other optional fields, then
                        // rendered as a customer details table.
                        if ((asset.Type.OptionalFields & 1) > 0)
                        {
                            value = GetCustomerDetailsTable(asset.Owners);
                        }
                        break;
                    case "<asset type custom fields>":
                        // Reads the asset-type custom fields through the assetCustomFields cache,
                        // which ExtractTags fills only for bodies with an <asset custom field …>
                        // tag.
                        value = GetAssetTypeCustomFieldsTable(asset);
                        break;
                }

                if (tagKey.StartsWith("<asset custom field"))
                {
                    // Handled after the switch because it matches by prefix. The label after the
                    // 20-character prefix is looked up in the cached collection.
                    value = GetAssetCustomField(tagKey);
                }
                value = HtmlUtility.EscapeString(value);
                mailBody = mailBody.Replace(tag, value);
            }
            return mailBody;
        }

        #endregion

        #region Load spans

        /// <summary>
        /// Starts from an empty span and sets the Load flag of each property the problem switch
        /// reads. ArrayList.Contains compares strings exactly, so a property is enabled only when
        /// the template spells the tag with the casing written here.
        /// </summary>
        private ProblemLoadSpan GetProblemLoadSpan(string mailBody, ArrayList tagList)
        {
            ProblemLoadSpan loadSpan = new ProblemLoadSpan(false);
            // Enables the assignee's display name only when <Problem Assignee> appears with this
            // exact casing.
            loadSpan.Assignee.DisplayName.Load = tagList.Contains("<Problem Assignee>");
            loadSpan.Category.Load = tagList.Contains("<Problem Category>");
            // The category entry is needed only when the category itself is requested.
            if (loadSpan.Category.Load)
            {
                loadSpan.Category.Entry.Load = true;
            }
            // The category parent is enabled on every call, whatever tags are present.
            loadSpan.Category.Parent.Load = true;
            loadSpan.CreatedDate.Load = tagList.Contains("<Problem Date Opened>");
            loadSpan.ClosedDate.Load = tagList.Contains("<Problem Date Closed>");
            loadSpan.Group.Name.Load = tagList.Contains("<Problem Group>");
            loadSpan.ShortDescription.Load = tagList.Contains("<Short Description>");
            loadSpan.LongDescription.Load = tagList.Contains("<Long Description>");
            loadSpan.WorkAround.Load = tagList.Contains("<Workaround>");
            loadSpan.RootCause.Load = tagList.Contains("<Root Cause>");
            loadSpan.Resolution.Load = tagList.Contains("<Problem Resolution>");
            loadSpan.Priority.Load = tagList.Contains("<Problem Priority>");
            loadSpan.PreviousAssignee.DisplayName.Load = tagList.Contains("<Problem Previous Assignee>");
            loadSpan.Status.Label.Load = tagList.Contains("<Problem Status>");
            loadSpan.Impact.Name.Load = tagList.Contains("<Problem Impact>");
            loadSpan.Urgency.Name.Load = tagList.Contains("<Problem Urgency>");
            loadSpan.TotalTimeWorked.Load = tagList.Contains("<Problem Total Time Worked>");
            // Number is enabled for the number tag and also for the history and URL tags, which
            // identify the problem by its number.
            loadSpan.Number.Load = tagList.Contains("<Problem Number>")
                || tagList.Contains("<Problem Audit History>")
                || tagList.Contains("<Problem Work History>")
                || tagList.Contains("<URL to EUD Problem>")
                || tagList.Contains("<URL to Desktop Problem>");
            loadSpan.CustomNumber.Load = tagList.Contains("<Alt Problem Number>");

            // One tag enables the five asset properties that GetAssetDetailsTable writes: tag
            // number, owner names, type, name and location.
            bool loadAssets = tagList.Contains("<Problem Assets Details>");
            loadSpan.Assets.TagNumber.Load = loadAssets;
            loadSpan.Assets.Owners.DisplayName.Load = loadAssets;
            loadSpan.Assets.Type.Type.Load = loadAssets;
            loadSpan.Assets.Name.Load = loadAssets;
            loadSpan.Assets.Location.Load = loadAssets;
            return loadSpan;
        }

        /// <summary>
        /// Builds the purchase span from exact-case tags. The requested-by, recipient and bill-to
        /// parties each have a customer form and a support-representative form, and both are
        /// enabled together.
        /// </summary>
        private PurchaseLoadSpan GetPurchaseLoadSpan(string mailBody, ArrayList tagList)
        {
            PurchaseLoadSpan loadSpan = new PurchaseLoadSpan(false);
            loadSpan.Author.DisplayName.Load = tagList.Contains("<Purchase Author>");

            // A party can be either a customer or a representative, so both variants get phone,
            // e-mail and display name.
            bool loadRequestedBy = tagList.Contains("<Requested By>");
            loadSpan.CustomerRequestedBy.Phone.Load = loadRequestedBy;
            loadSpan.RepRequestedBy.Phone.Load = loadRequestedBy;
            loadSpan.CustomerRequestedBy.EmailAddress.Load = loadRequestedBy;
            loadSpan.RepRequestedBy.EmailAddress.Load = loadRequestedBy;
            loadSpan.CustomerRequestedBy.DisplayName.Load = loadRequestedBy;
            loadSpan.RepRequestedBy.DisplayName.Load = loadRequestedBy;

            bool loadRecipient = tagList.Contains("<Recipient>");
            loadSpan.CustomerRecipient.Phone.Load = loadRecipient;
            loadSpan.RepRecipient.Phone.Load = loadRecipient;
            loadSpan.CustomerRecipient.EmailAddress.Load = loadRecipient;
            loadSpan.RepRecipient.EmailAddress.Load = loadRecipient;
            loadSpan.CustomerRecipient.DisplayName.Load = loadRecipient;
            loadSpan.RepRecipient.DisplayName.Load = loadRecipient;

            bool loadBillTo = tagList.Contains("<Bill To>");
            loadSpan.CustomerBillTo.Phone.Load = loadBillTo;
            loadSpan.RepBillTo.Phone.Load = loadBillTo;
            loadSpan.CustomerBillTo.EmailAddress.Load = loadBillTo;
            loadSpan.RepBillTo.EmailAddress.Load = loadBillTo;
            loadSpan.CustomerBillTo.DisplayName.Load = loadBillTo;
            loadSpan.RepBillTo.DisplayName.Load = loadBillTo;

            loadSpan.CreatedDate.Load = tagList.Contains("<Purchase Date Created>");
            loadSpan.ShortDescription.Load = tagList.Contains("<Purchase Short Description>");
            loadSpan.Comments.Load = tagList.Contains("<Purchase Comments>");
            loadSpan.RequestNumber.Load = tagList.Contains("<Purchase Request Number>");
            loadSpan.TotalTimeWorked.Load = tagList.Contains("<Purchase Total Time Worked>");
            // Number is enabled for the number tag and for every history, URL and approval tag,
            // which identify the purchase by number.
            loadSpan.Number.Load = tagList.Contains("<Purchase Number>")
                || tagList.Contains("<Purchase Audit History>")
                || tagList.Contains("<Purchase Work History>")
                || tagList.Contains("<URL to EUD Purchase>")
                || tagList.Contains("<URL to Desktop Purchase>")
                || tagList.Contains("<Customer Work History>")
                || tagList.Contains("<Customer Work History latest entry>")
                || tagList.Contains("<Purchase Approval History>")
                || tagList.Contains("<Purchase Correspondence History>");
            loadSpan.CustomNumber.Load = tagList.Contains("<Alt Purchase Number>");

            // When a party is requested, the customer variant's address is enabled too.
            // GetPurchasePersonTable prints customer addresses.
            if (loadSpan.RepBillTo.DisplayName.Load)
            {
                loadSpan.CustomerBillTo.LoadAddress();
            }
            if (loadSpan.RepRequestedBy.DisplayName.Load)
            {
                loadSpan.CustomerRequestedBy.LoadAddress();
            }
            if (loadSpan.RepRecipient.DisplayName.Load)
            {
                loadSpan.CustomerRecipient.LoadAddress();
            }

            // Enables the same five asset properties that GetAssetDetailsTable writes.
            bool loadAssets = tagList.Contains("<Purchase Assets Details>");
            loadSpan.Assets.TagNumber.Load = loadAssets;
            loadSpan.Assets.Owners.DisplayName.Load = loadAssets;
            loadSpan.Assets.Type.Type.Load = loadAssets;
            loadSpan.Assets.Name.Load = loadAssets;
            loadSpan.Assets.Location.Load = loadAssets;

            // Enables every product property that GetPurchaseLineItems and GetVendorList read.
            bool loadLineItems = tagList.Contains("<Purchase Line Items>");
            loadSpan.PurchaseProducts.Rate.Load = loadLineItems;
            loadSpan.PurchaseProducts.VendorProduct.Product.AllowPartialQuantities.Load = loadLineItems;
            loadSpan.PurchaseProducts.Comments.Load = loadLineItems;
            loadSpan.PurchaseProducts.QuantityReceived.Load = loadLineItems;
            loadSpan.PurchaseProducts.Quantity.Load = loadLineItems;
            loadSpan.PurchaseProducts.VendorProduct.Product.Name.Load = loadLineItems;
            loadSpan.PurchaseProducts.VendorProduct.SupportRepresentative.DisplayName.Load = loadLineItems;
            loadSpan.PurchaseProducts.VendorProduct.Customer.DisplayName.Load = loadLineItems;
            loadSpan.PurchaseProducts.VendorProduct.Company.DisplayName.Load = loadLineItems;

            bool loadVendors = tagList.Contains("<Vendors>");
            loadSpan.PurchaseProducts.VendorProduct.Company.DisplayName.Load = loadVendors;
            loadSpan.PurchaseProducts.VendorProduct.SupportRepresentative.DisplayName.Load = loadVendors;
            loadSpan.PurchaseProducts.VendorProduct.Customer.DisplayName.Load = loadVendors;
            return loadSpan;
        }

        /// <summary>
        /// Builds the service contract span from exact-case tags. Each table tag enables every
        /// property its table builder writes.
        /// </summary>
        private ServiceContractLoadSpan GetServiceContractLoadSpan(string mailBody, ArrayList tagList)
        {
            ServiceContractLoadSpan loadSpan = new ServiceContractLoadSpan(false);
            loadSpan.CustomNumber.Load = tagList.Contains("<Alt Service Contract Number>");

            bool loadAssets = tagList.Contains("<Service Contract Assets Details>");
            loadSpan.Assets.Owners.DisplayName.Load = loadAssets;
            loadSpan.Assets.TagNumber.Load = loadAssets;
            loadSpan.Assets.Location.Load = loadAssets;
            loadSpan.Assets.Type.Type.Load = loadAssets;
            loadSpan.Assets.Name.Load = loadAssets;

            loadSpan.Author.DisplayName.Load = tagList.Contains("<Service Contract Author>");
            loadSpan.Comments.Load = tagList.Contains("<Service Contract Comments>");
            loadSpan.Number.Load = tagList.Contains("<Service Contract Number>");

            bool loadCompanies = tagList.Contains("<Service Contract Companies>");
            loadSpan.Companies.PrimaryContact.EmailAddress.Load = loadCompanies;
            loadSpan.Companies.PrimaryContact.DisplayName.Load = loadCompanies;
            loadSpan.Companies.Phone.Load = loadCompanies;
            loadSpan.Companies.Name.Load = loadCompanies;

            loadSpan.ContractID.Load = tagList.Contains("<Service Contract ID>");
            // Name is also enabled for the two URL tags.
            loadSpan.Name.Load = tagList.Contains("<Service Contract Name>")
                || tagList.Contains("<URL to Desktop Service Contract>")
                || tagList.Contains("<URL to EUD Service Contract>");
            loadSpan.ContractType.Load = tagList.Contains("<Service Contract Type>");
            loadSpan.CreatedDate.Load = tagList.Contains("<Service Contract Date Created>");
            loadSpan.ExpiredDate.Load = tagList.Contains("<Service Contract Date Expired>");

            bool loadCustomers = tagList.Contains("<Service Contract Customers>");
            loadSpan.Customers.Company.Name.Load = loadCustomers;
            loadSpan.Customers.EmailAddress.Load = loadCustomers;
            loadSpan.Customers.Phone.Load = loadCustomers;
            loadSpan.Customers.DisplayName.Load = loadCustomers;

            loadSpan.DurationCount.Load = tagList.Contains("<Service Contract Duration Count>");
            loadSpan.DurationCountType.Load = tagList.Contains("<Service Contract Duration Count Type>");
            loadSpan.DurationEnd.Load = tagList.Contains("<Service Contract Duration End>");
            loadSpan.DurationStart.Load = tagList.Contains("<Service Contract Duration Start>");
            loadSpan.EnableAutomatedReminder.Load = tagList.Contains("<Service Contract Expiration Reminder Enabled>");

            // Internal contacts span three collections (representatives, companies through their
            // primary contact, customers through their company), and all of them are enabled
            // together.
            bool loadInternal = tagList.Contains("<Service Contract Internal Contacts>");
            loadSpan.SupportRepresentativeInternalContacts.EmailAddress.Load = loadInternal;
            loadSpan.SupportRepresentativeInternalContacts.Phone.Load = loadInternal;
            loadSpan.SupportRepresentativeInternalContacts.DisplayName.Load = loadInternal;
            loadSpan.CompanyInternalContacts.PrimaryContact.EmailAddress.Load = loadInternal;
            loadSpan.CompanyInternalContacts.PrimaryContact.DisplayName.Load = loadInternal;
            loadSpan.CompanyInternalContacts.Phone.Load = loadInternal;
            loadSpan.CompanyInternalContacts.Name.Load = loadInternal;
            loadSpan.CustomerInternalContacts.Company.Name.Load = loadInternal;
            loadSpan.CustomerInternalContacts.EmailAddress.Load = loadInternal;
            loadSpan.CustomerInternalContacts.Phone.Load = loadInternal;
            loadSpan.CustomerInternalContacts.DisplayName.Load = loadInternal;

            // Mirrors the internal block for the three external contact collections.
            bool loadExternal = tagList.Contains("<Service Contract External Contacts>");
            loadSpan.SupportRepresentativeExternalContacts.EmailAddress.Load = loadExternal;
            loadSpan.SupportRepresentativeExternalContacts.Phone.Load = loadExternal;
            loadSpan.SupportRepresentativeExternalContacts.DisplayName.Load = loadExternal;
            loadSpan.CompanyExternalContacts.PrimaryContact.EmailAddress.Load = loadExternal;
            loadSpan.CompanyExternalContacts.PrimaryContact.DisplayName.Load = loadExternal;
            loadSpan.CompanyExternalContacts.Phone.Load = loadExternal;
            loadSpan.CompanyExternalContacts.Name.Load = loadExternal;
            loadSpan.CustomerExternalContacts.Company.Name.Load = loadExternal;
            loadSpan.CustomerExternalContacts.EmailAddress.Load = loadExternal;
            loadSpan.CustomerExternalContacts.Phone.Load = loadExternal;
            loadSpan.CustomerExternalContacts.DisplayName.Load = loadExternal;

            // The status type is loaded along with its label whenever <Service Contract Status> is
            // present.
            bool loadStatus = tagList.Contains("<Service Contract Status>");
            loadSpan.Status.Type.Load = loadStatus;
            loadSpan.Status.Label.Load = loadStatus;
            return loadSpan;
        }

        /// <summary>
        /// Builds the change span from exact-case tags. It covers the change's own properties and
        /// the customer fields that the change switch reads.
        /// </summary>
        private ChangeLoadSpan GetChangeLoadSpan(string mailBody, ArrayList tagList)
        {
            ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);
            loadSpan.Assignee.DisplayName.Load = tagList.Contains("<Change Assignee>");
            loadSpan.Category.Load = tagList.Contains("<Change Category>");
            if (loadSpan.Category.Load)
            {
                loadSpan.Category.Entry.Load = true;
            }
            // As in the problem span, the category parent is enabled on every call.
            loadSpan.Category.Parent.Load = true;
            loadSpan.CreatedDate.Load = tagList.Contains("<Change Date Opened>");
            loadSpan.ClosedDate.Load = tagList.Contains("<Change Date Closed>");
            loadSpan.AuthorizationDate.Load = tagList.Contains("<Change Authorization Date>");
            loadSpan.ScheduleImplementationDate.Load = tagList.Contains("<Scheduled Implementation Date>");
            loadSpan.ActualImplementationDate.Load = tagList.Contains("<Change Actual Implementation Date>");
            loadSpan.ReviewDate.Load = tagList.Contains("<Review Date>");
            loadSpan.DueDate.Load = tagList.Contains("<Due Date>");
            loadSpan.Group.Name.Load = tagList.Contains("<Change Group>");
            loadSpan.Description.Load = tagList.Contains("<Change Description>");
            loadSpan.Results.Load = tagList.Contains("<Change Results>");
            loadSpan.Reason.Load = tagList.Contains("<Change Reason>");
            loadSpan.ChangeType.Label.Load = tagList.Contains("<Change Type>");
            loadSpan.Priority.Load = tagList.Contains("<Change Priority>");
            loadSpan.PreviousAssignee.DisplayName.Load = tagList.Contains("<Change Previous Assignee>");
            loadSpan.Status.Label.Load = tagList.Contains("<Change Status>");
            loadSpan.Impact.Name.Load = tagList.Contains("<Change Impact>");
            loadSpan.Urgency.Name.Load = tagList.Contains("<Change Urgency>");
            loadSpan.TotalTimeWorked.Load = tagList.Contains("<Change Total Time Worked>");
            // Number is enabled for the number, history, approval, SLA, URL and customer work
            // history tags.
            loadSpan.Number.Load = tagList.Contains("<Change Number>")
                || tagList.Contains("<Change Audit History>")
                || tagList.Contains("<Change Work History>")
                || tagList.Contains("<URL to EUD Change>")
                || tagList.Contains("<URL to Desktop Change>")
                || tagList.Contains("<Change Approval History>")
                || tagList.Contains("<Change Correspondence Audit History>")
                || tagList.Contains("<Change SLA History>")
                || tagList.Contains("<Customer Work History>")
                || tagList.Contains("<Customer Work History latest entry>");
            loadSpan.CustomNumber.Load = tagList.Contains("<Alt Change Number>");
            loadSpan.ConversionDate.Load = tagList.Contains("<Change Conversion Date>");

            // The service contract label needs both the courtesy flag and the contract name.
            bool loadServiceContract = tagList.Contains("<Change Service Contract>");
            loadSpan.IsCourtesyTicket.Load = loadServiceContract;
            loadSpan.ServiceContract.Name.Load = loadServiceContract;

            bool loadAssets = tagList.Contains("<Change Assets Details>");
            loadSpan.Assets.TagNumber.Load = loadAssets;
            loadSpan.Assets.Owners.DisplayName.Load = loadAssets;
            loadSpan.Assets.Type.Type.Load = loadAssets;
            loadSpan.Assets.Name.Load = loadAssets;
            loadSpan.Assets.Location.Load = loadAssets;

            // Each customer property is enabled by its own plain tag, such as <Comments> or
            // <Phone>, without a change prefix.
            loadSpan.Customer.Comments.Load = tagList.Contains("<Comments>");
            loadSpan.Customer.Company.Name.Load = tagList.Contains("<Company>");
            loadSpan.Customer.Department.Load = tagList.Contains("<Department>");
            loadSpan.Customer.EmailAddress.Load = tagList.Contains("<Email>");
            loadSpan.Customer.FirstName.Load = tagList.Contains("<First Name>");
            loadSpan.Customer.LastName.Load = tagList.Contains("<Last Name>");
            loadSpan.Customer.Location.Load = tagList.Contains("<Location>");
            loadSpan.Customer.Manager.Load = tagList.Contains("<Manager>");
            loadSpan.Customer.Phone.Load = tagList.Contains("<Phone>");
            loadSpan.Customer.ServiceLevelAgreement.EscalationType.Load = tagList.Contains("<SLA Type>");
            loadSpan.Customer.ServiceLevelAgreement.Name.Load = tagList.Contains("<Custom SLA>");
            loadSpan.Customer.Title.Load = tagList.Contains("<Title>");
            loadSpan.Customer.DisplayName.Load = tagList.Contains("<Customer Name>");
            return loadSpan;
        }

        /// <summary>
        /// Builds the configuration item span from exact-case tags.
        /// </summary>
        private ConfigurationItemLoadSpan GetConfigurationItemLoadSpan(string mailBody, ArrayList tagList)
        {
            ConfigurationItemLoadSpan loadSpan = new ConfigurationItemLoadSpan(false);
            loadSpan.AssociatedItemDisplayName.Load = tagList.Contains("<Configuration Item Associated Item>");
            loadSpan.Comments.Load = tagList.Contains("<Configuration Item Comments>");
            loadSpan.Description.Load = tagList.Contains("<Configuration Item Description>");

            // Hours of operation enable the start and end time of all seven days plus the
            // critical-days flag.
            bool loadHours = tagList.Contains("<Configuration Item Hours of Operation>");
            loadSpan.WednesdayStartTime.Load = loadHours;
            loadSpan.WednesdayEndTime.Load = loadHours;
            loadSpan.TuesdayStartTime.Load = loadHours;
            loadSpan.TuesdayEndTime.Load = loadHours;
            loadSpan.ThursdayStartTime.Load = loadHours;
            loadSpan.ThursdayEndTime.Load = loadHours;
            loadSpan.SundayStartTime.Load = loadHours;
            loadSpan.SundayEndTime.Load = loadHours;
            loadSpan.SaturdayStartTime.Load = loadHours;
            loadSpan.SaturdayEndTime.Load = loadHours;
            loadSpan.MondayStartTime.Load = loadHours;
            loadSpan.MondayEndTime.Load = loadHours;
            loadSpan.FridayStartTime.Load = loadHours;
            loadSpan.FridayEndTime.Load = loadHours;
            loadSpan.CriticalDaysOfOperation.Load = loadHours;

            loadSpan.Location.Load = tagList.Contains("<Configuration Item Location>");
            loadSpan.MaintenanceEndDate.Load = tagList.Contains("<Configuration Item Maintenance>");
            loadSpan.Name.Load = tagList.Contains("<Configuration Item Name>");
            loadSpan.PrimaryOwnerDisplayName.Load = tagList.Contains("<Configuration Item Owner>");
            loadSpan.Source.Load = tagList.Contains("<Configuration Item Source>");
            loadSpan.Status.Label.Load = tagList.Contains("<Configuration Item Status>");
            loadSpan.Type.Name.Load = tagList.Contains("<Configuration Item Type>");
            loadSpan.VendorDisplayName.Load = tagList.Contains("<Configuration Item Vendor>");
            loadSpan.WarrantyEndDate.Load = tagList.Contains("<Configuration Item Warranty>");
            return loadSpan;
        }

        /// <summary>
        /// Builds the asset span from exact-case tags.
        /// </summary>
        private AssetLoadSpan GetAssetLoadSpan(string mailBody, ArrayList tagList)
        {
            AssetLoadSpan loadSpan = new AssetLoadSpan(false);
            // OptionalFields is enabled on every call because most cases in the asset switch test
            // its bits.
            loadSpan.Type.OptionalFields.Load = true;
            loadSpan.AssociatedConfigurationItem.DisplayName.Load = tagList.Contains("<Asset Associated Configuration Item>");
            loadSpan.Company.DisplayName.Load = tagList.Contains("<Asset Company>");
            loadSpan.Comments.Load = tagList.Contains("<Asset Comments>");
            loadSpan.Location.Load = tagList.Contains("<Asset Location>");
            loadSpan.MaintenanceEndDate.Load = tagList.Contains("<Maintenance Expiration Date>");
            loadSpan.Manufacturer.Load = tagList.Contains("<Manufacturer>");
            loadSpan.Model.Load = tagList.Contains("<Model>");
            loadSpan.Name.Load = tagList.Contains("<Asset Name>");
            loadSpan.PurchaseDate.Load = tagList.Contains("<Asset Purchase Date>");
            loadSpan.SerialNumber.Load = tagList.Contains("<Serial Number>");
            loadSpan.ServiceContracts.Name.Load = tagList.Contains("<Asset Service Contracts>");
            loadSpan.Source.Load = tagList.Contains("<Asset Source>");
            loadSpan.TagNumber.Load = tagList.Contains("<Tag Number>");
            loadSpan.Type.Type.Load = tagList.Contains("<Asset Type>");
            loadSpan.WarrantyEndDate.Load = tagList.Contains("<Warranty Expiration Date>");
            loadSpan.Type.CustomFieldCollectionID.Load = tagList.Contains("<Asset Type Custom Fields>");
            loadSpan.ItemCostPrice.Load = tagList.Contains("<Unit Cost>");
            loadSpan.ItemListPrice.Load = tagList.Contains("<Unit List Price>");
            loadSpan.UnitLabel.Load = tagList.Contains("<Unit Label>");
            loadSpan.UnitCount.Load = tagList.Contains("<Unit Count>");
            loadSpan.Type.IsInventoryType.Load = loadSpan.UnitCount.Load || loadSpan.UnitLabel.Load;

            // Owner rows need company, e-mail, phone and both name parts.
            bool loadOwners = tagList.Contains("<Asset Owners>");
            loadSpan.Owners.Company.DisplayName.Load = loadOwners;
            loadSpan.Owners.EmailAddress.Load = loadOwners;
            loadSpan.Owners.Phone.Load = loadOwners;
            loadSpan.Owners.LastName.Load = loadOwners;
            loadSpan.Owners.FirstName.Load = loadOwners;
            return loadSpan;
        }

        #endregion

        #region Custom fields

        /// <summary>
        /// Strips the 23-character "&lt;incident custom field " prefix and the closing bracket.
        /// "&lt;incident custom field cost center&gt;" becomes "cost center", lowercase because the
        /// caller passes tagKey. Returns an empty string when the custom-field query was not part
        /// of the batch.
        /// </summary>
        private string GetIncidentCustomField(DataSet dataSet, Hashtable queryTableNumberMap, string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(23).Replace(">", "");
            object tableNumber = queryTableNumberMap["incidentCustomFieldsDynamicQuery"];
            if (tableNumber == null)
            {
                return "";
            }
            return GetCustomFieldData(dataSet.Tables[int.Parse(tableNumber.ToString().Trim())], fieldLabel);
        }

        /// <summary>
        /// Same as the incident form: the 23-character customer prefix is removed, and the customer
        /// custom-field query's table is read.
        /// </summary>
        private string GetCustomerCustomField(DataSet dataSet, Hashtable queryTableNumberMap, string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(23).Replace(">", "");
            object tableNumber = queryTableNumberMap["customerCustomFieldsDynamicQuery"];
            if (tableNumber == null)
            {
                return "";
            }
            return GetCustomFieldData(dataSet.Tables[int.Parse(tableNumber.ToString().Trim())], fieldLabel);
        }

        /// <summary>
        /// Removes the 22-character "&lt;problem custom field " prefix. Returns empty when
        /// ExtractTags never loaded problemCustomFields.
        /// </summary>
        private string GetProblemCustomField(string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(22).Replace(">", "");
            return problemCustomFields == null ? string.Empty : GetCustomFieldData(problemCustomFields.Tables[0], fieldLabel);
        }

        /// <summary>
        /// Removes the 21-character "&lt;change custom field " prefix, then reads the cached change
        /// DataSet.
        /// </summary>
        private string GetChangeCustomField(string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(21).Replace(">", "");
            return changeCustomFields == null ? string.Empty : GetCustomFieldData(changeCustomFields.Tables[0], fieldLabel);
        }

        /// <summary>
        /// Removes the 23-character "&lt;purchase custom field " prefix, then reads the cached
        /// purchase DataSet.
        /// </summary>
        private string GetPurchaseCustomField(string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(23).Replace(">", "");
            return purchaseCustomFields == null ? string.Empty : GetCustomFieldData(purchaseCustomFields.Tables[0], fieldLabel);
        }

        /// <summary>
        /// Removes the 31-character "&lt;service contract custom field " prefix, then reads the
        /// cached service contract DataSet.
        /// </summary>
        private string GetServiceContractCustomField(string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(31).Replace(">", "");
            return serviceContractCustomFields == null ? string.Empty : GetCustomFieldData(serviceContractCustomFields.Tables[0], fieldLabel);
        }

        /// <summary>
        /// Finds the row whose LABEL matches and returns its DATA, trimmed. The label arrives in
        /// lowercase, so whether it matches a mixed-case LABEL depends on the table's
        /// case-sensitivity setting.
        /// </summary>
        private static string GetCustomFieldData(DataTable customFields, string fieldLabel)
        {
            // Single quotes are doubled for the filter syntax: the label o'brien becomes LABEL =
            // 'o''brien'.
            DataRow[] matches = customFields.Select("LABEL = '" + fieldLabel.Replace("'", "''") + "'");
            if (matches.Length == 0)
            {
                return string.Empty;
            }
            // Only the first match is used, and no match gives an empty string.
            return matches[0]["DATA"].ToString().Trim();
        }

        /// <summary>
        /// Removes the 33-character configuration item prefix.
        /// </summary>
        private string GetConfigurationItemCustomField(string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(33).Replace(">", "");
            return FindCustomFieldValue(configurationItemCustomFields, fieldLabel);
        }

        /// <summary>
        /// Removes the 20-character "&lt;asset custom field " prefix.
        /// </summary>
        private string GetAssetCustomField(string fieldLabel)
        {
            fieldLabel = fieldLabel.Substring(20).Replace(">", "");
            return FindCustomFieldValue(assetCustomFields, fieldLabel);
        }

        /// <summary>
        /// Returns an empty string for a null or empty collection. Otherwise it finds the first
        /// field whose lowercased definition label equals fieldLabel, which is already lowercase
        /// because it comes from the tag key.
        /// </summary>
        private static string FindCustomFieldValue(CustomFieldValueCollection customFields, string fieldLabel)
        {
            string value = string.Empty;
            if (!ReferenceEquals(customFields, null) && customFields.Count > 0)
            {
                CustomFieldValue match = customFields.Find(field => field.Definition.Label.ToLower() == fieldLabel);
                if (!ReferenceEquals(match, null))
                {
                    value = match.Value.Trim();
                }
            }
            return value;
        }

        #endregion

        #region Histories

        /// <summary>
        /// Audit and SLA history share one renderer and differ only in the query name used to find
        /// their table.
        /// </summary>
        public string GetAuditHistory(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            return GetLinkFreeTableHistory(dataSet, queryTableNumberMap, "auditHistoryQuery");
        }

        public string GetSlaHistory(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            return GetLinkFreeTableHistory(dataSet, queryTableNumberMap, "slaHistoryQuery");
        }

        /// <summary>
        /// Returns DontReplace when the query was not batched, and an empty string when it returned
        /// no rows. Columns 1, 2 and 3 are taken as date, author and entry. Column 0 is not read.
        /// </summary>
        private static string GetLinkFreeTableHistory(DataSet dataSet, Hashtable queryTableNumberMap, string queryName)
        {
            object tableNumber = queryTableNumberMap[queryName];
            if (tableNumber == null)
            {
                return DontReplace;
            }
            DataTable historyTable = dataSet.Tables[int.Parse(tableNumber.ToString())];
            if (historyTable.Rows.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (DataRow row in historyTable.Rows)
            {
                AppendHistoryEntry(history, row[1].ToString(), row[2].ToString(), row[3].ToString());
            }
            // Anchor tags in the entries are reduced to their link text.
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Looks entries up by incident number and loads everything in the span plus the owner's
        /// name. An owner whose IsNew is true is written as "System".
        /// </summary>
        public string GetIncidentApprovalHistory(Incident incident)
        {
            IncidentApprovalHistoryLoadSpan loadSpan = new IncidentApprovalHistoryLoadSpan(true);
            loadSpan.Owner.DisplayName.Load = true;
            IncidentApprovalHistoryCollection entries = IncidentApprovalHistoryCollectionService.Get(loadSpan, incident.Number);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (IncidentApprovalHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same shape as the approval history, read from correspondence history entries.
        /// </summary>
        public string GetIncidentCorrespondenceHistory(Incident incident)
        {
            IncidentCorrespondenceHistoryLoadSpan loadSpan = new IncidentCorrespondenceHistoryLoadSpan(true);
            loadSpan.Owner.DisplayName.Load = true;
            IncidentCorrespondenceHistoryCollection entries = IncidentCorrespondenceHistoryCollectionService.Get(loadSpan, incident.Number);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (IncidentCorrespondenceHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Entity histories all follow this pattern. They load date, owner name and entry, fetch
        /// the collection for the entity, write an entry block for each item, and strip links. An
        /// empty collection gives an empty string rather than DontReplace.
        /// </summary>
        public string GetProblemAuditHistory(Problem problem)
        {
            ProblemAuditHistoryLoadSpan loadSpan = new ProblemAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            // Turns on Number in the problem's own span before the collection service receives the
            // problem.
            problem.LoadSpan.Number.Load = true;
            ProblemAuditHistoryCollection entries = ProblemAuditHistoryCollectionService.Get(problem, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ProblemAuditHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern as the problem audit history, read from the correspondence history service.
        /// </summary>
        public string GetProblemCorrespondenceHistory(Problem problem)
        {
            ProblemCorrespondenceHistoryLoadSpan loadSpan = new ProblemCorrespondenceHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            problem.LoadSpan.Number.Load = true;
            ProblemCorrespondenceHistoryCollection entries = ProblemCorrespondenceHistoryCollectionService.Get(problem, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ProblemCorrespondenceHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, read from the problem work history service.
        /// </summary>
        public string GetProblemWorkHistory(Problem problem)
        {
            ProblemWorkHistoryLoadSpan loadSpan = new ProblemWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            problem.LoadSpan.Number.Load = true;
            ProblemWorkHistoryCollection entries = ProblemWorkHistoryCollectionService.Get(problem, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ProblemWorkHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Change histories use the same pattern, passing the change itself to each collection
        /// service.
        /// </summary>
        public string GetChangeAuditHistory(Change change)
        {
            ChangeAuditHistoryLoadSpan loadSpan = new ChangeAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            change.LoadSpan.Number.Load = true;
            ChangeAuditHistoryCollection entries = ChangeAuditHistoryCollectionService.Get(change, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ChangeAuditHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for change approval history.
        /// </summary>
        public string GetChangeApprovalHistory(Change change)
        {
            ChangeApprovalHistoryLoadSpan loadSpan = new ChangeApprovalHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            change.LoadSpan.Number.Load = true;
            ChangeApprovalHistoryCollection entries = ChangeApprovalHistoryCollectionService.Get(change, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ChangeApprovalHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for change correspondence history.
        /// </summary>
        public string GetChangeCorrespondenceHistory(Change change)
        {
            ChangeCorrespondenceHistoryLoadSpan loadSpan = new ChangeCorrespondenceHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            change.LoadSpan.Number.Load = true;
            ChangeCorrespondenceHistoryCollection entries = ChangeCorrespondenceHistoryCollectionService.Get(change, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ChangeCorrespondenceHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for change SLA history.
        /// </summary>
        public string GetChangeSLAHistory(Change change)
        {
            ChangeSLAHistoryLoadSpan loadSpan = new ChangeSLAHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            change.LoadSpan.Number.Load = true;
            ChangeSLAHistoryCollection entries = ChangeSLAHistoryCollectionService.Get(change, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ChangeSLAHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for change work history.
        /// </summary>
        public string GetChangeWorkHistory(Change change)
        {
            ChangeWorkHistoryLoadSpan loadSpan = new ChangeWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            change.LoadSpan.Number.Load = true;
            ChangeWorkHistoryCollection entries = ChangeWorkHistoryCollectionService.Get(change, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ChangeWorkHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Renders incident work history from the batched query. Unlike the other renderers, its
        /// entry line is "Entry:" with no space, and links are not stripped.
        /// </summary>
        public string GetWorkHistory(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            object tableNumber = queryTableNumberMap["workHistoryQuery"];
            if (tableNumber == null)
            {
                return DontReplace;
            }
            DataTable historyTable = dataSet.Tables[int.Parse(tableNumber.ToString())];
            if (historyTable.Rows.Count == 0)
            {
                return "";
            }
            string history = "";
            foreach (DataRow row in historyTable.Rows)
            {
                // Uses string concatenation, so long histories allocate a new string for each
                // fragment.
                history += "\nDate Created: " + row[1].ToString() + "\n";
                history += "By: " + row[2].ToString() + "\n";
                history += "Entry:" + row[3].ToString() + "\n";
            }
            return history;
        }

        /// <summary>
        /// Uses the same block layout as AppendHistoryEntry through FormatHistoryEntry. Links are
        /// kept.
        /// </summary>
        public string GetCustomerWorkHistory(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            object tableNumber = queryTableNumberMap["customerWorkHistoryQuery"];
            if (tableNumber == null)
            {
                return DontReplace;
            }
            DataTable historyTable = dataSet.Tables[int.Parse(tableNumber.ToString())];
            if (historyTable.Rows.Count == 0)
            {
                return "";
            }
            string history = "";
            foreach (DataRow row in historyTable.Rows)
            {
                history += FormatHistoryEntry(row[1].ToString(), row[2].ToString(), row[3].ToString());
            }
            return history;
        }

        /// <summary>
        /// Uses only the first row of the result, and any other rows are ignored.
        /// </summary>
        public string GetCustomerWorkHistoryLatestEntry(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            object tableNumber = queryTableNumberMap["customerWorkHistoryLatestEntryQuery"];
            if (tableNumber == null)
            {
                return DontReplace;
            }
            DataTable historyTable = dataSet.Tables[int.Parse(tableNumber.ToString())];
            if (historyTable.Rows.Count == 0)
            {
                return "";
            }
            DataRow latest = historyTable.Rows[0];
            return FormatHistoryEntry(latest[1].ToString(), latest[2].ToString(), latest[3].ToString());
        }

        /// <summary>
        /// Formats a single history entry of either entity type through the shared
        /// IHistoryContainer interface.
        /// </summary>
        public string GetCustomerWorkHistoryLatestEntry(IHistoryContainer historyEntry)
        {
            return FormatHistoryEntry(historyEntry.CreatedDate.ToString(), historyEntry.Owner.DisplayName, historyEntry.Entry);
        }

        /// <summary>
        /// Returns one entry block, the same text that AppendHistoryEntry writes.
        /// </summary>
        private static string FormatHistoryEntry(string createdDate, string author, object entry)
        {
            return "\nDate Created: " + createdDate + "\n" + "By: " + author + "\n" + "Entry: " + entry + "\n";
        }

        /// <summary>
        /// Purchase histories use the same pattern, passing the purchase to each collection
        /// service.
        /// </summary>
        public string GetPurchaseAuditHistory(Purchase purchase)
        {
            PurchaseAuditHistoryLoadSpan loadSpan = new PurchaseAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            purchase.LoadSpan.Number.Load = true;
            PurchaseAuditHistoryCollection entries = PurchaseAuditHistoryCollectionService.Get(purchase, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (PurchaseAuditHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for purchase approval history.
        /// </summary>
        public string GetPurchaseApprovalHistory(Purchase purchase)
        {
            PurchaseApprovalHistoryLoadSpan loadSpan = new PurchaseApprovalHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            purchase.LoadSpan.Number.Load = true;
            PurchaseApprovalHistoryCollection entries = PurchaseApprovalHistoryCollectionService.Get(purchase, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (PurchaseApprovalHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for purchase correspondence history.
        /// </summary>
        public string GetPurchaseCorrespondenceHistory(Purchase purchase)
        {
            PurchaseCorrespondenceHistoryLoadSpan loadSpan = new PurchaseCorrespondenceHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            purchase.LoadSpan.Number.Load = true;
            PurchaseCorrespondenceHistoryCollection entries = PurchaseCorrespondenceHistoryCollectionService.Get(purchase, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (PurchaseCorrespondenceHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for the purchase customer work history.
        /// </summary>
        public string GetPurchaseCustomerWorkHistory(Purchase purchase)
        {
            PurchaseCustomerWorkHistoryLoadSpan loadSpan = new PurchaseCustomerWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            purchase.LoadSpan.Number.Load = true;
            PurchaseCustomerWorkHistoryCollection entries = PurchaseCustomerWorkHistoryCollectionService.Get(purchase, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (PurchaseCustomerWorkHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same pattern, for purchase work history.
        /// </summary>
        public string GetPurchaseWorkHistory(Purchase purchase)
        {
            PurchaseWorkHistoryLoadSpan loadSpan = new PurchaseWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            purchase.LoadSpan.Number.Load = true;
            PurchaseWorkHistoryCollection entries = PurchaseWorkHistoryCollectionService.Get(purchase, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (PurchaseWorkHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Unlike the other change histories, this service is called with the change number rather
        /// than the change.
        /// </summary>
        public string GetChangeCustomerWorkHistory(Change change)
        {
            ChangeCustomerWorkHistoryLoadSpan loadSpan = new ChangeCustomerWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            change.LoadSpan.Number.Load = true;
            ChangeCustomerWorkHistoryCollection entries = ChangeCustomerWorkHistoryCollectionService.Get(loadSpan, change.Number);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ChangeCustomerWorkHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Service contract histories are fetched by the contract's Identifier.
        /// </summary>
        public string GetServiceContractAuditHistory(ServiceContract serviceContract)
        {
            ServiceContractAuditHistoryLoadSpan loadSpan = new ServiceContractAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            ServiceContractAuditHistoryCollection entries = ServiceContractAuditHistoryCollectionService.Get(loadSpan, serviceContract.Identifier);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ServiceContractAuditHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same as the audit history, for correspondence history entries.
        /// </summary>
        public string GetServiceContractCorrespondenceHistory(ServiceContract serviceContract)
        {
            ServiceContractCorrespondenceHistoryLoadSpan loadSpan = new ServiceContractCorrespondenceHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            ServiceContractCorrespondenceHistoryCollection entries = ServiceContractCorrespondenceHistoryCollectionService.Get(loadSpan, serviceContract.Identifier);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ServiceContractCorrespondenceHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Configuration item and asset histories are fetched with an EntityQuery that filters on
        /// the owning record's identifier.
        /// </summary>
        public string GetConfigurationItemAuditHistory(ConfigurationItem configurationItem)
        {
            ConfigurationItemAuditHistoryLoadSpan loadSpan = new ConfigurationItemAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            EntityQuery query = CreateIdentifierQuery("ConfigurationItem.Identifier", configurationItem.Identifier);
            ConfigurationItemAuditHistoryCollection entries = ConfigurationItemAuditHistoryCollectionService.Get(query, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ConfigurationItemAuditHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same query pattern, for correspondence history.
        /// </summary>
        public string GetConfigurationItemCorrespondenceHistory(ConfigurationItem configurationItem)
        {
            ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan = new ConfigurationItemCorrespondenceHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            EntityQuery query = CreateIdentifierQuery("ConfigurationItem.Identifier", configurationItem.Identifier);
            ConfigurationItemCorrespondenceHistoryCollection entries = ConfigurationItemCorrespondenceHistoryCollectionService.Get(query, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ConfigurationItemCorrespondenceHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same query pattern, for work history.
        /// </summary>
        public string GetConfigurationItemWorkHistory(ConfigurationItem configurationItem)
        {
            ConfigurationItemWorkHistoryLoadSpan loadSpan = new ConfigurationItemWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            EntityQuery query = CreateIdentifierQuery("ConfigurationItem.Identifier", configurationItem.Identifier);
            ConfigurationItemWorkHistoryCollection entries = ConfigurationItemWorkHistoryCollectionService.Get(query, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (ConfigurationItemWorkHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Same query pattern, filtered on Asset.Identifier.
        /// </summary>
        public string GetAssetAuditHistory(Asset asset)
        {
            AssetAuditHistoryLoadSpan loadSpan = new AssetAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Owner.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            EntityQuery query = CreateIdentifierQuery("Asset.Identifier", asset.Identifier);
            AssetAuditHistoryCollection entries = AssetAuditHistoryCollectionService.Get(query, loadSpan);
            if (entries.Count == 0)
            {
                return "";
            }
            StringBuilder history = new StringBuilder();
            foreach (AssetAuditHistory entry in entries)
            {
                AppendHistoryEntry(history, entry.CreatedDate.ToString(), entry.Owner.IsNew ? "System" : entry.Owner.DisplayName, entry.Entry);
            }
            return RemoveLinks(history.ToString());
        }

        /// <summary>
        /// Builds a query with one "Is" filter, so only history rows whose property path equals the
        /// identifier are returned.
        /// </summary>
        private static EntityQuery CreateIdentifierQuery(string propertyPath, int identifier)
        {
            EntityQuery query = new EntityQuery();
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(propertyPath, EntityQuery.SearchFilterCondition.Is, identifier));
            return query;
        }

        /// <summary>
        /// Writes one entry block: a leading newline, then "Date Created:", "By:" and "Entry:"
        /// lines, each ending in a newline.
        /// </summary>
        private static void AppendHistoryEntry(StringBuilder history, string createdDate, string author, object entry)
        {
            history.Append("\nDate Created: ");
            history.Append(createdDate);
            history.Append("\n");
            history.Append("By: ");
            history.Append(author);
            history.Append("\n");
            history.Append("Entry: ");
            history.Append(entry);
            history.Append("\n");
        }

        private static string RemoveLinks(string text)
        {
            // Replaces an anchor with its link text, ignoring case. "<a href=\"u\">u</a>" becomes
            // "u". Because '.' does not match a newline, a match cannot cross a line break.
            return Regex.Replace(text, "<a .*>(?<linkText>(.*))</a>", "${linkText}", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Returns DontReplace when the query was not batched. Returns an empty string unless there
        /// is exactly one row.
        /// </summary>
        public string GetNextEscalation(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            object tableNumber = queryTableNumberMap["nextEscalationQuery"];
            if (tableNumber == null)
            {
                return DontReplace;
            }
            DataTable escalationTable = dataSet.Tables[int.Parse(tableNumber.ToString())];
            if (escalationTable.Rows.Count != 1)
            {
                return "";
            }
            StringBuilder escalation = new StringBuilder();
            escalation.Append(escalationTable.Rows[0][0].ToString());
            // Column 1 is appended directly after column 0, with no separator, unless it is
            // DBNull.
            if (!(escalationTable.Rows[0][1] is DBNull))
            {
                escalation.Append(escalationTable.Rows[0][1].ToString());
            }
            return escalation.ToString();
        }

        /// <summary>
        /// Returns DontReplace when the category query is absent, an empty string unless there is
        /// exactly one row, and otherwise column 0 of that row.
        /// </summary>
        private string GetCategoryValue(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            object tableNumber = queryTableNumberMap["categoryQuery"];
            if (tableNumber == null)
            {
                return DontReplace;
            }
            DataTable categoryTable = dataSet.Tables[int.Parse(tableNumber.ToString())];
            if (categoryTable.Rows.Count != 1)
            {
                return "";
            }
            return categoryTable.Rows[0][0].ToString();
        }

        #endregion

        #region Detail tables

        /// <summary>
        /// Opens a table only when there are assets, writes a block of rows for each asset, and
        /// closes the table only if something was written. An empty collection gives an empty
        /// string.
        /// </summary>
        private string GetAssetDetailsTable(AssetCollection assets)
        {
            StringBuilder details = new StringBuilder();
            if (assets.Count > 0)
            {
                details.Append("<br><br><table>");
            }
            foreach (Asset asset in assets)
            {
                details.AppendFormat(DetailRowFormat, "Asset Name:", asset.Name);
                details.AppendFormat(DetailRowFormat, "Type:", asset.Type.Type);
                details.AppendFormat(DetailRowFormat, "Location:", asset.Location);
                details.AppendFormat(DetailRowFormat, "Tag:", asset.TagNumber);

                // The "Owners:" label appears only on the first owner's row. The rows after it
                // have a blank label.
                bool firstOwner = true;
                foreach (Customer owner in asset.Owners)
                {
                    details.AppendFormat(DetailRowFormat, firstOwner ? "Owners:" : string.Empty, owner.DisplayName);
                    firstOwner = false;
                }
                // An asset with no owners still gets one "Owners:" row with an empty value.
                if (firstOwner)
                {
                    details.AppendFormat(DetailRowFormat, "Owners:", string.Empty);
                }

                // A separate custom-field service is opened and disposed for each asset, so a
                // template listing many assets makes one lookup per asset.
                using (CustomFieldProxyService customFieldService = new CustomFieldProxyService())
                {
                    DataSet customFields = customFieldService.GetCustomFieldDetails(asset.Identifier.ToString(), CustomCollectionType.ASSETS);
                    if (DataAccessHelper.DataSetContainsRows(customFields))
                    {
                        DataView sortedFields = new DataView(customFields.Tables[0]);
                        // Fields are written in ascending POS order. ToTable materialises the
                        // sorted view so its rows come out in that order.
                        sortedFields.Sort = "POS ASC";
                        foreach (DataRow field in sortedFields.ToTable().Rows)
                        {
                            string label = field["LABEL"].ToString();
                            string data = field["DATA"].ToString();
                            // Fields with a blank label are skipped, but fields with blank data
                            // are still written.
                            if (!string.IsNullOrEmpty(label))
                            {
                                details.AppendFormat(DetailRowFormat, label + ":", data);
                            }
                        }
                    }
                }
                // A blank row separates one asset from the next.
                details.AppendFormat(DetailRowFormat, string.Empty, string.Empty);
            }
            if (details.Length > 0)
            {
                details.Append("</table>");
            }
            return details.ToString();
        }

        /// <summary>
        /// Writes name, e-mail, phone and company for each customer, with a blank row after each
        /// one. An empty collection gives an empty string.
        /// </summary>
        private string GetCustomerDetailsTable(CustomerCollection customers)
        {
            StringBuilder details = new StringBuilder();
            if (customers.Count > 0)
            {
                details.Append("<br><br><table>");
            }
            foreach (Customer customer in customers)
            {
                details.AppendFormat(DetailRowFormat, "Name:", customer.DisplayName);
                details.AppendFormat(DetailRowFormat, "Email:", customer.EmailAddress);
                details.AppendFormat(DetailRowFormat, "Phone:", customer.Phone);
                details.AppendFormat(DetailRowFormat, "Company:", customer.Company.Name);
                details.AppendFormat(DetailRowFormat, string.Empty, string.Empty);
            }
            if (details.Length > 0)
            {
                details.Append("</table>");
            }
            return details.ToString();
        }

        /// <summary>
        /// Writes name, phone and the primary contact's name and e-mail for each company, with a
        /// blank row after each one.
        /// </summary>
        private string GetCompanyDetailsTable(CompanyCollection companies)
        {
            StringBuilder details = new StringBuilder();
            if (companies.Count > 0)
            {
                details.Append("<br><br><table>");
            }
            foreach (Company company in companies)
            {
                details.AppendFormat(DetailRowFormat, "Name:", company.Name);
                details.AppendFormat(DetailRowFormat, "Phone:", company.Phone);
                details.AppendFormat(DetailRowFormat, "Primary Contact:", company.PrimaryContact.DisplayName);
                details.AppendFormat(DetailRowFormat, "Primary Email:", company.PrimaryContact.EmailAddress);
                details.AppendFormat(DetailRowFormat, string.Empty, string.Empty);
            }
            if (details.Length > 0)
            {
                details.Append("</table>");
            }
            return details.ToString();
        }

        /// <summary>
        /// Merges customers, companies and representatives into one list through
        /// IServiceContractContact and sorts it with GenericComparer on ContactDisplayName. Each
        /// contact then gets name, e-mail, type and company rows.
        /// </summary>
        private string GetContactsDetailsTable(CustomerCollection customers, CompanyCollection companies, SupportRepresentativeCollection reps)
        {
            List<IServiceContractContact> contacts = new List<IServiceContractContact>();
            foreach (Customer customer in customers)
            {
                contacts.Add((IServiceContractContact)customer);
            }
            foreach (Company company in companies)
            {
                contacts.Add((IServiceContractContact)company);
            }
            foreach (SupportRepresentative rep in reps)
            {
                contacts.Add((IServiceContractContact)rep);
            }
            contacts.Sort(new GenericComparer<IServiceContractContact>(0, "ContactDisplayName"));

            StringBuilder details = new StringBuilder();
            if (contacts.Count > 0)
            {
                details.Append("<br><br><table>");
            }
            foreach (IServiceContractContact contact in contacts)
            {
                details.AppendFormat(DetailRowFormat, "Name:", contact.ContactDisplayName);
                details.AppendFormat(DetailRowFormat, "Email:", contact.EmailAddress);
                details.AppendFormat(DetailRowFormat, "Type:", contact.ContactEntityType);
                details.AppendFormat(DetailRowFormat, "Company Name:", contact.CompanyName);
                details.AppendFormat(DetailRowFormat, string.Empty, string.Empty);
            }
            if (details.Length > 0)
            {
                details.Append("</table>");
            }
            return details.ToString();
        }

        /// <summary>
        /// Writes only a name row for each contract, with no spacer rows.
        /// </summary>
        private string GetServiceContractDetailsTable(ServiceContractCollection serviceContracts)
        {
            StringBuilder details = new StringBuilder();
            if (serviceContracts.Count > 0)
            {
                details.Append("<br><br><table>");
            }
            foreach (ServiceContract serviceContract in serviceContracts)
            {
                details.AppendFormat(DetailRowFormat, "Name:", serviceContract.Name);
            }
            if (details.Length > 0)
            {
                details.Append("</table>");
            }
            return details.ToString();
        }

        /// <summary>
        /// Lists every custom field defined for the asset's type. The definitions come from the
        /// CUSTOM_FIELD_DEFS table, and the values from the assetCustomFields cache.
        /// </summary>
        private string GetAssetTypeCustomFieldsTable(Asset asset)
        {
            StringBuilder details = new StringBuilder();
            // Types with no collection id (zero or less) produce an empty string.
            if (asset.Type.CustomFieldCollectionID > 0)
            {
                // The service is disposed in finally even when loading the definitions fails.
                CustomFieldProxyService customFieldService = null;
                DataSet definitions = null;
                try
                {
                    customFieldService = new CustomFieldProxyService();
                    definitions = customFieldService.GetCustomFieldsInCollection(asset.Type.CustomFieldCollectionID);
                }
                finally
                {
                    if (customFieldService != null)
                    {
                        customFieldService.Dispose();
                    }
                }

                if (DataAccessHelper.DataSetContainsRows(definitions))
                {
                    details.Append("<br><br><table>");
                    foreach (DataRow definition in definitions.Tables["CUSTOM_FIELD_DEFS"].Rows)
                    {
                        string label = definition["LABEL"].ToString();
                        // Builds the same lowercase tag a template would use so
                        // GetAssetCustomField can strip its prefix again. A definition with no
                        // matching value gives an empty cell.
                        string fieldTag = string.Format("<asset custom field {0}>", label.ToLower());
                        details.AppendFormat(DetailRowFormat, string.Format("{0}:", label), GetAssetCustomField(fieldTag));
                    }
                    details.Append("</table>");
                }
            }
            return details.ToString();
        }

        /// <summary>
        /// Always returns a table. A null party gives one "Unassigned" row. A representative always
        /// gets name, e-mail and phone rows. A customer gets only the non-empty rows, plus an
        /// address block.
        /// </summary>
        private string GetPurchasePersonTable(EntityBase person)
        {
            StringBuilder details = new StringBuilder();
            details.Append("<table>");
            if (ReferenceEquals(person, null))
            {
                details.AppendFormat(DetailRowFormat, "Unassigned", string.Empty);
            }
            else if ((object)person is SupportRepresentative)
            {
                SupportRepresentative rep = (object)person as SupportRepresentative;
                details.AppendFormat(DetailRowFormat, "Name:", rep.DisplayName);
                details.AppendFormat(DetailRowFormat, "Email:", rep.EmailAddress);
                details.AppendFormat(DetailRowFormat, "Phone:", rep.Phone);
            }
            else if ((object)person is Customer)
            {
                Customer customer = (object)person as Customer;
                // AddPersonRow omits a row when its value is an empty string.
                details.Append(AddPersonRow("Name:", customer.DisplayName));
                details.Append(AddPersonRow("Email:", customer.EmailAddress));
                details.Append(AddPersonRow("Phone:", customer.Phone));

                // The customer's own address is used when any part of it is non-empty. Otherwise,
                // when the company's IsNew is false, the company mailing address is used.
                bool hasOwnAddress = !string.IsNullOrEmpty(customer.Address1)
                    || !string.IsNullOrEmpty(customer.Address2)
                    || !string.IsNullOrEmpty(customer.Address3)
                    || !string.IsNullOrEmpty(customer.AddressState)
                    || !string.IsNullOrEmpty(customer.City)
                    || !string.IsNullOrEmpty(customer.Country)
                    || !string.IsNullOrEmpty(customer.PostalCode);
                if (hasOwnAddress)
                {
                    AppendAddressRows(details, customer.Address1, customer.Address2, customer.Address3, customer.City, customer.AddressState, customer.PostalCode, customer.Country);
                }
                else if (!customer.Company.IsNew)
                {
                    Company company = customer.Company;
                    AppendAddressRows(details, company.MailingAddress1, company.MailingAddress2, company.MailingAddress3, company.MailingAddressCity, company.MailingAddressState, company.MailingAddressPostalCode, company.MailingAddressCountry);
                }
            }
            details.Append("</table>");
            return details.ToString();
        }

        /// <summary>
        /// Writes up to four address rows, each skipped by AddPersonRow when empty. "Suite 4" and
        /// an empty third line give "Suite 4 ", and "Town", "ST" and "12345" give "Town ST 12345".
        /// </summary>
        private void AppendAddressRows(StringBuilder details, string address1, string address2, string address3, string city, string state, string postalCode, string country)
        {
            details.Append(AddPersonRow("Address 1:", address1));
            details.Append(AddPersonRow("Address 2:", string.IsNullOrEmpty(address2) && string.IsNullOrEmpty(address3)
                ? string.Empty
                : string.Format("{0} {1}", address2, address3)));
            details.Append(AddPersonRow("City/State/ZIP:", string.IsNullOrEmpty(city) && string.IsNullOrEmpty(state) && string.IsNullOrEmpty(postalCode)
                ? string.Empty
                : string.Format("{0} {1} {2}", city, state, postalCode)));
            details.Append(AddPersonRow("Country:", country));
        }

        /// <summary>
        /// Only an exact empty string is skipped. A null value is not equal to string.Empty, so it
        /// still produces a row with an empty value cell.
        /// </summary>
        private string AddPersonRow(string header, string value)
        {
            if (value == string.Empty)
            {
                return string.Empty;
            }
            return string.Format(DetailRowFormat, header, value);
        }

        /// <summary>
        /// Renders incident asset details from the batched asset query. That table has one row per
        /// combination of asset, owner and custom field, so the same asset id can appear on many
        /// rows. The method first splits owners and custom fields into their own tables, then
        /// writes one block for each distinct asset.
        /// </summary>
        private string GetAssetDetailsValues(DataSet dataSet, Hashtable tagQueryMap, Hashtable queryTableNumberMap)
        {
            object tableNumber = queryTableNumberMap["incidentAssetDynamicQuery"];
            if (tableNumber == null)
            {
                return DontReplace;
            }
            DataTable assetTable = dataSet.Tables[int.Parse(tableNumber.ToString())];
            if (assetTable.Rows.Count == 0)
            {
                return "";
            }

            StringBuilder details = new StringBuilder();
            // Opens the table with a blank row, so unlike GetAssetDetailsTable, even a single
            // asset starts after an empty line.
            details.Append("<table><tr><td>&nbsp;</td></tr>");

            // Distinct asset ids in first-seen order. An id is removed once its block is written,
            // so later rows for the same asset are skipped.
            List<string> pendingAssetIds = new List<string>();
            foreach (DataRow row in assetTable.Rows)
            {
                string assetId = row["asset id"].ToString();
                if (!pendingAssetIds.Contains(assetId))
                {
                    pendingAssetIds.Add(assetId);
                }
            }

            // Owner names move into a side table with their asset id. Rows with no owner are
            // dropped.
            DataTable owners = new DataTable();
            owners.Columns.Add("asset id", typeof(int));
            owners.Columns.Add("asset owner", typeof(string));
            foreach (DataRow row in assetTable.Rows)
            {
                if (!string.IsNullOrEmpty(row["asset owner"].ToString()))
                {
                    owners.Rows.Add(new object[] { row["asset id"], row["asset owner"] });
                }
            }
            // Removes the column from the shared results table, so the rest of this call sees the
            // asset table without it.
            assetTable.Columns.Remove("asset owner");

            // Column names are looked up without regard to case when only one column matches, so
            // "asset id" below finds "ASSET ID".
            DataTable customFields = new DataTable();
            customFields.Columns.Add("ASSET ID", typeof(int));
            customFields.Columns.Add("ASSET CUSTOM FIELD LABEL", typeof(string));
            customFields.Columns.Add("ASSET CUSTOM FIELD DATA", typeof(string));
            foreach (DataRow row in assetTable.Rows)
            {
                string data = row["ASSET CUSTOM FIELD DATA"].ToString();
                if (!string.IsNullOrEmpty(row["ASSET CUSTOM FIELD LABEL"].ToString()))
                {
                    customFields.Rows.Add(new object[] { row["asset id"], row["ASSET CUSTOM FIELD LABEL"], data });
                }
            }
            // The custom-field columns are dropped from the shared results table as well, leaving
            // only the asset's own columns for the loop below.
            assetTable.Columns.Remove("ASSET CUSTOM FIELD LABEL");
            assetTable.Columns.Remove("ASSET CUSTOM FIELD DATA");

            foreach (DataRow asset in assetTable.Rows)
            {
                string assetId = asset["asset id"].ToString();
                if (!pendingAssetIds.Contains(assetId))
                {
                    continue;
                }

                // Walks the remaining columns and writes rows for name, type, location and tag, in
                // the order those columns appear in the table.
                foreach (DataColumn column in assetTable.Columns)
                {
                    switch (column.ColumnName.ToLower())
                    {
                        case "asset name":
                            AppendAssetRow(details, "Asset Name:", asset[column].ToString());
                            break;
                        case "asset type":
                            AppendAssetRow(details, "Type:", asset[column].ToString());
                            break;
                        case "asset location":
                            AppendAssetRow(details, "Location:", asset[column].ToString());
                            break;
                        case "asset tag":
                            AppendAssetRow(details, "Tag:", asset[column].ToString());
                            break;
                    }
                }

                details.Append("<tr><td>Owners:</td>");
                bool firstOwner = true;
                string previousOwner = "";
                // Scans every owner row and keeps those of this asset. Only the first owner shares
                // the "Owners:" row. The owners after it start a new row with an empty label cell.
                foreach (DataRow owner in owners.Rows)
                {
                    if (owner["asset id"].ToString() != assetId)
                    {
                        continue;
                    }
                    string ownerName = owner["asset owner"].ToString();
                    // Only consecutive repeats are skipped. Owners X, X, Y give rows X and Y,
                    // while X, Y, X would show X twice.
                    if (previousOwner != ownerName)
                    {
                        if (!firstOwner)
                        {
                            details.Append("<tr><td></td>");
                        }
                        details.Append("<td>");
                        details.Append(ownerName);
                        details.Append("</td></tr>");
                    }
                    previousOwner = ownerName;
                    firstOwner = false;
                }

                List<string> shownLabels = new List<string>();
                foreach (DataRow field in customFields.Rows)
                {
                    if (field["asset id"].ToString() != assetId)
                    {
                        continue;
                    }
                    string label = field["ASSET CUSTOM FIELD LABEL"].ToString();
                    // Each label is written once per asset, with the data from its first row.
                    if (!shownLabels.Contains(label))
                    {
                        details.Append("<tr><td>");
                        details.Append(label);
                        details.Append(":</td><td>");
                        details.Append(field["ASSET CUSTOM FIELD DATA"].ToString());
                        details.Append("</td></tr>");
                    }
                    shownLabels.Add(label);
                }

                // Marks the asset as done and closes its block with a blank row.
                pendingAssetIds.Remove(assetId);
                details.Append("<tr><td>&nbsp;</td></tr>");
            }

            details.Append("</table>");
            return details.ToString();
        }

        /// <summary>
        /// Writes one two-cell row without the &amp;nbsp; that DetailRowFormat adds.
        /// </summary>
        private static void AppendAssetRow(StringBuilder details, string label, string value)
        {
            details.Append("<tr><td>");
            details.Append(label);
            details.Append("</td><td>");
            details.Append(value);
            details.Append("</td></tr>");
        }

        #endregion

        #region Tag extraction

        /// <summary>
        /// Returns the distinct tags, in original casing, that this body can fill. A candidate is
        /// kept when its lowercase form is in tagQueryMap, or when it starts with a custom-field
        /// prefix whose record is present. For customer and incident that means the id is not -1.
        /// For the other four, IsNew must be false.
        /// </summary>
        public ArrayList ExtractTags(string actualString, Hashtable tagQueryMap, int custID, int incidentID, Problem problem, Change change, Purchase purchase, ServiceContract serviceContract)
        {
            // 188 is the initial capacity. The list grows beyond it if needed.
            ArrayList tags = new ArrayList(188);
            foreach (string tag in FindCandidateTags(actualString))
            {
                string lowerTag = tag.ToLower();
                // Duplicate detection is exact, so <Phone> and <phone> are both kept. Each must be
                // replaced separately because string.Replace is case-sensitive.
                if (!tags.Contains(tag) && tagQueryMap[lowerTag] != null)
                {
                    tags.Add(tag);
                }
                if (lowerTag.StartsWith("<customer custom field") && !tags.Contains(tag) && custID != -1)
                {
                    tags.Add(tag);
                }
                if (lowerTag.StartsWith("<incident custom field") && !tags.Contains(tag) && incidentID != -1)
                {
                    tags.Add(tag);
                }
                // The first problem custom-field tag also loads the problem's custom fields into
                // the instance cache, if the cache is still empty.
                if (lowerTag.StartsWith("<problem custom field") && !problem.IsNew && !tags.Contains(tag))
                {
                    tags.Add(tag);
                    if (problemCustomFields == null)
                    {
                        problemCustomFields = ProblemService.GetCustomFieldsForProblem(problem);
                    }
                }
                // Same lazy load, for the change custom-field cache.
                if (lowerTag.StartsWith("<change custom field") && !change.IsNew && !tags.Contains(tag))
                {
                    tags.Add(tag);
                    if (changeCustomFields == null)
                    {
                        changeCustomFields = ChangeService.GetCustomFieldsForChange(change);
                    }
                }
                // Same lazy load, for the purchase custom-field cache.
                if (lowerTag.StartsWith("<purchase custom field") && !purchase.IsNew && !tags.Contains(tag))
                {
                    tags.Add(tag);
                    if (purchaseCustomFields == null)
                    {
                        purchaseCustomFields = PurchaseService.GetCustomFieldsForPurchase(purchase);
                    }
                }
                // Same lazy load, for the service contract custom-field cache.
                if (lowerTag.StartsWith("<service contract custom field") && !serviceContract.IsNew && !tags.Contains(tag))
                {
                    tags.Add(tag);
                    if (serviceContractCustomFields == null)
                    {
                        serviceContractCustomFields = ServiceContractService.GetCustomFieldsForServiceContract(serviceContract);
                    }
                }
            }
            return tags;
        }

        /// <summary>
        /// Configuration item variant. It keeps tag-map tags, and configuration item custom-field
        /// tags when the item is not new, loading the collection cache on first use.
        /// </summary>
        public ArrayList ExtractTags(string actualString, Hashtable tagQueryMap, ConfigurationItem configurationItem)
        {
            ArrayList tags = new ArrayList(188);
            foreach (string tag in FindCandidateTags(actualString))
            {
                string lowerTag = tag.ToLower();
                if (!tags.Contains(tag) && tagQueryMap[lowerTag] != null)
                {
                    tags.Add(tag);
                }
                if (lowerTag.StartsWith("<configuration item custom field") && !configurationItem.IsNew && !tags.Contains(tag))
                {
                    tags.Add(tag);
                    if (ReferenceEquals(configurationItemCustomFields, null))
                    {
                        configurationItemCustomFields = CustomFieldValueCollectionService.Get(configurationItem, CreateCustomFieldValueLoadSpan());
                    }
                }
            }
            return tags;
        }

        /// <summary>
        /// Asset variant. It keeps tag-map tags, and asset custom-field tags when the asset is not
        /// new, loading assetCustomFields on first use.
        /// </summary>
        public ArrayList ExtractTags(string actualString, Hashtable tagQueryMap, Asset asset)
        {
            ArrayList tags = new ArrayList(188);
            foreach (string tag in FindCandidateTags(actualString))
            {
                string lowerTag = tag.ToLower();
                if (!tags.Contains(tag) && tagQueryMap[lowerTag] != null)
                {
                    tags.Add(tag);
                }
                if (lowerTag.StartsWith("<asset custom field") && !asset.IsNew && !tags.Contains(tag))
                {
                    tags.Add(tag);
                    if (ReferenceEquals(assetCustomFields, null))
                    {
                        assetCustomFields = CustomFieldValueCollectionService.Get(asset, CreateCustomFieldValueLoadSpan());
                    }
                }
            }
            return tags;
        }

        /// <summary>
        /// The custom-field collections need only each definition's label and the value, which
        /// FindCustomFieldValue reads.
        /// </summary>
        private static CustomFieldValueLoadSpan CreateCustomFieldValueLoadSpan()
        {
            CustomFieldValueLoadSpan loadSpan = new CustomFieldValueLoadSpan(false);
            loadSpan.Definition.Label.Load = true;
            loadSpan.Value.Load = true;
            return loadSpan;
        }

        /// <summary>
        /// Yields each "&lt;…&gt;" span in the text, in order. HTML-encoded brackets are decoded
        /// first, so an encoded body yields the same plain tags as an unencoded one. Empty or
        /// one-character text yields nothing.
        /// </summary>
        private static IEnumerable<string> FindCandidateTags(string text)
        {
            text = text.Replace("&lt;", "<").Replace("&gt;", ">");
            int position = 0;
            while (position < text.Length - 1)
            {
                int start = text.IndexOf("<", position);
                if (start == -1)
                {
                    yield break;
                }
                int end = text.IndexOf(">", start);
                if (end == -1)
                {
                    yield break;
                }
                string tag = text.Substring(start, end - start + 1);
                // A second '<' inside the span means the first '<' did not start a tag, as in "< x
                // <Phone>". The scan skips ahead and tries again.
                int nestedStart = tag.Substring(1).IndexOf("<");
                if (nestedStart != -1)
                {
                    // Advances from position rather than from start, so it may take several passes
                    // to reach the inner '<'. Position always grows by at least one, so the loop
                    // ends.
                    position += nestedStart + 1;
                    continue;
                }
                yield return tag;
                // Continues the search from the closing '>', so tags that follow each other
                // directly are all found.
                position = end;
            }
        }

        #endregion

        /// <summary>
        /// Turns "&lt;Phone&gt;" into "&amp;lt;Phone&amp;gt;" so it matches the tag text in an
        /// encoded body.
        /// </summary>
        private static string EncodeTag(string tag)
        {
            return tag.Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// A courtesy ticket shows "Courtesy" whatever its contract is. Otherwise a contract whose
        /// IsNew is true shows "None", and any other contract shows its name.
        /// </summary>
        private static string GetServiceContractLabel(ServiceContract serviceContract, bool isCourtesyTicket)
        {
            if (isCourtesyTicket)
            {
                return "Courtesy";
            }
            return serviceContract.IsNew ? "None" : serviceContract.Name;
        }
    }
}
