/*
 * An ASP.NET Web Forms dialog that lets a representative with data-override permission edit or
 * delete one problem work history entry, and records every change as a problem audit history
 * entry. On the first request the entry ID and problem number come from the query string into
 * hidden fields, which carry them across postbacks, and the note and hour/minute boxes are filled
 * from the stored entry. Every request looks the problem up by number to decide whether audit text
 * says "Known Error" or "Problem". Update and Delete reload the entry from the service, apply the
 * change, save an audit record, then emit script that refreshes the opener's history and closes
 * the window.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.ProblemPages.Dialogs
{
    public class EditWorkHistoryNote : LicensedPageBase
    {
        protected Literal ltlTitle;
        protected Label lblHistoryType;
        protected HtmlInputButton btnUpdate;
        protected HtmlInputButton btnDelete;
        protected HtmlInputHidden txtHistoryType;
        protected HtmlInputHidden txtEntryID;
        protected HtmlInputHidden txtProblemNumber;
        protected HtmlInputHidden txtProblemIdentifier;
        protected TextBox txtHistoryNote;
        protected HtmlInputButton btnCancel;
        protected TextBox txtTimeWorkedHr;
        protected TextBox txtTimeWorkedMin;
        protected Panel pnlTimeWorked;
        protected HtmlTableRow trEditCustHistory;

        /// <summary>
        /// Set during Page_Load on every request and read by the audit builders in the button
        /// handlers, which run after Load; stays false when no problem number is known.
        /// </summary>
        private bool _isKnowledgeEntry;

        private void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is loaded; the redirect
            // ends the response.
            if (!CurrentRepProxyService.AllowDataOverride)
            {
                DenyPermission();
            }

            if (!Page.IsPostBack)
            {
                // A missing query value becomes an empty string, so the later IsNullOrEmpty checks
                // skip loading; on postback these hidden fields supply the values instead of the
                // query string.
                txtEntryID.Value = Request.QueryString["ID"] != null ? Request.QueryString["ID"] : string.Empty;
                txtProblemNumber.Value =
                    Request.QueryString["ProblemNumber"] != null ? Request.QueryString["ProblemNumber"] : string.Empty;

                // Only on the first request, so on postback the boxes keep the user's edits rather
                // than being overwritten from storage.
                LoadValuesFromEntry();

                UpdateUI();
            }

            // Repeated on every request because _isKnowledgeEntry is not kept across postbacks.
            if (!String.IsNullOrEmpty(txtProblemNumber.Value))
            {
                var problemQuery = new EntityQuery();
                var numberCriteria = new EntityQuery.SearchFilterCriteria("Number", (EntityQuery.SearchFilterCondition.Is), txtProblemNumber.Value);
                problemQuery.SearchFilters.Add(numberCriteria);

                var problemSpan = new ProblemLoadSpan(true);
                var problems = ProblemCollectionService.Get(problemQuery, problemSpan);

                // Only the first matching problem is examined; non-blank WorkAround or Resolution
                // text marks the entry as known-error data for the audit wording.
                if (problems[0].WorkAround.Trim().Length > 0 || problems[0].Resolution.Trim().Length > 0)
                {
                    _isKnowledgeEntry = true;
                }
                else
                {
                    _isKnowledgeEntry = false;
                }
            }
        }
        
        private void UpdateUI()
        {
            const string titleText = "Edit Work History";

            lblHistoryType.Text = titleText;
            ltlTitle.Text = titleText;
        }
        
        private void LoadValuesFromEntry()
        {
            var entryToLoad = new ProblemWorkHistory();
            var entrySpan = new ProblemWorkHistoryLoadSpan(true);

            // A non-numeric ID makes int.Parse throw; zero or a negative ID leaves the form blank.
            if (!String.IsNullOrEmpty(txtEntryID.Value) && int.Parse(txtEntryID.Value) > 0)
            {
                entryToLoad = ProblemWorkHistoryService.Get(int.Parse(txtEntryID.Value), entrySpan);

                // An Identifier above zero is taken as the sign that the service found the entry.
                if (entryToLoad.Identifier > 0)
                {
                    var timeWorked = 0;
                    // Notes are stored with < and > encoded by btnUpdate_Click, so they are
                    // decoded for editing; "a &lt;b&gt;" shows as "a <b>".
                    txtHistoryNote.Text = HttpUtility.HtmlDecode(entryToLoad.Entry);
                    try
                    {
                        timeWorked = entryToLoad.TimeWorked;
                    }
                    catch
                    {
                        timeWorked = 0;
                    }
                    // Stored minutes are split for the two boxes: 135 becomes "2" hours and "15"
                    // minutes.
                    txtTimeWorkedHr.Text = (timeWorked / 60).ToString();
                    txtTimeWorkedMin.Text = (timeWorked % 60).ToString();
                }
            }
        }

        /// <summary>
        /// Returns the stored, still encoded note, or an empty string when the ID is blank, not
        /// positive, or not found.
        /// </summary>
        private string GetHistoryEntryText()
        {
            var entryToLoad = new ProblemWorkHistory();
            var entrySpan = new ProblemWorkHistoryLoadSpan(true);

            if (!String.IsNullOrEmpty(txtEntryID.Value) && int.Parse(txtEntryID.Value) > 0)
            {
                entryToLoad = ProblemWorkHistoryService.Get(int.Parse(txtEntryID.Value), entrySpan);

                if (entryToLoad.Identifier > 0)
                {
                    return entryToLoad.Entry;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        protected void btnUpdate_Click(Object Source, EventArgs e)
        {
            var entryToLoad = new ProblemWorkHistory();
            var entryToSave = new ProblemWorkHistory();
            var entrySpan = new ProblemWorkHistoryLoadSpan(true);

            if (!String.IsNullOrEmpty(txtEntryID.Value) && int.Parse(txtEntryID.Value) > 0)
            {
                // Loaded twice on purpose: entryToLoad receives the edits while entryToSave keeps
                // the stored values that CreateEditAuditHistory compares against.
                entryToLoad = ProblemWorkHistoryService.Get(int.Parse(txtEntryID.Value), entrySpan);
                entryToSave = ProblemWorkHistoryService.Get(int.Parse(txtEntryID.Value), entrySpan);

                // Encoding < and > here is what LoadValuesFromEntry's HtmlDecode reverses on the
                // next edit.
                entryToLoad.Entry = txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                // Keeps the entry's original owner instead of assigning the editing
                // representative.
                entryToLoad.Owner = new SupportRepresentative(entryToSave.Owner.Identifier);

                if (!String.IsNullOrEmpty(txtProblemNumber.Value))
                {
                    entryToLoad.ProblemNumber = txtProblemNumber.Value;
                }
                // Time is recomputed only when at least one box has text; with both blank the
                // stored TimeWorked is kept.
                if (txtTimeWorkedHr.Text.Trim() != "" || txtTimeWorkedMin.Text.Trim() != "")
                {
                    entryToLoad.TimeWorked = GetTimeWorkedInMinutes();
                    string newHours, newMinutes;
                    var newHoursInt = entryToLoad.TimeWorked / 60;
                    newHours = newHoursInt.ToString();
                    newMinutes = (entryToLoad.TimeWorked % 60).ToString();

                    // A blank note with time given gets generated text: hours "1" and minutes "90"
                    // give 150 minutes, recorded as "2 hour(s) and 30 minute(s)".
                    if (entryToLoad.Entry == "")
                    {
                        entryToLoad.Entry = string.Format("- Recorded {0} hour(s) and {1} minute(s) of time worked.", newHours,
                                                          newMinutes);
                    }
                }

                // Nothing is saved or audited when the note is still blank; the closing script
                // below is registered either way.
                if (entryToLoad.Entry.Trim().Length > 0)
                {
                    ProblemWorkHistoryService.Save(entryToLoad);

                    CreateEditAuditHistory(entryToSave, entryToLoad);
                }

                Page.ClientScript.RegisterStartupScript(GetType(), "updateDialog",
                    "<script type=\"text/javascript\" language=\"JavaScript\">parent.opener.WorkItem.refreshHistory();" +
                    "self.close();</script>");
            }
        }
        
        private void CreateEditAuditHistory(ProblemWorkHistory curHistoryData, ProblemWorkHistory newHistoryData)
        {
            var auditHistoryEntry = new ProblemAuditHistory();
            auditHistoryEntry.Owner = CurrentRepProxyService.SupportRepresentative;
            auditHistoryEntry.CreatedDate = DateTime.Now;
            auditHistoryEntry.ProblemNumber = txtProblemNumber.Value;

            // The prefix depends on _isKnowledgeEntry, which Page_Load set earlier in the same
            // request.
            var auditDetails = _isKnowledgeEntry ? new StringBuilder("Known Error Data Override") : new StringBuilder("Problem Data Override");
            
            // Chooses the summary header; when only one of note and time differs, its own header
            // is used, otherwise the time-worked header.
            if ((curHistoryData.Entry != newHistoryData.Entry) && (curHistoryData.TimeWorked != newHistoryData.TimeWorked))
            {
                auditDetails.Append(" - History note and Time Worked changed for ");
            }
            else if ((curHistoryData.Entry != newHistoryData.Entry))
            {
                auditDetails.Append(" - History note changed for ");
            }
            else
            {
                auditDetails.Append(" - Time Worked changed for ");
            }

            auditDetails.Append(" Work History\r\nentry created on ");
            // The original creation time is written as date, long time and UTC offset, e.g.
            // "05-Mar-2020 3:04:05 PM (+01:00 UTC)" depending on culture.
            auditDetails.Append(curHistoryData.CreatedDate.ToString("dd-MMM-yyyy "));
            auditDetails.Append(curHistoryData.CreatedDate.ToLongTimeString());
            auditDetails.Append(curHistoryData.CreatedDate.ToString(" (zzz UTC)"));
            auditDetails.Append(" by ");

            // Owner identifier 0 is shown as "System" rather than looked up.
            if (curHistoryData.Owner.Identifier != 0)
            {
                auditDetails.Append(GetRepName(curHistoryData.Owner.Identifier));
            }
            else
            {
                auditDetails.Append("System");
            }

            auditDetails.Append("\r\n");

            if (curHistoryData.Entry != newHistoryData.Entry)
            {
                // The from/to details include <b> tags, so the audit text is meant to be shown as
                // markup.
                auditDetails.Append("\r\n- History Note changed <b>From:</b> ");
                auditDetails.Append(curHistoryData.Entry);
                auditDetails.Append(" <b>To:</b> ");
                auditDetails.Append(newHistoryData.Entry);
            }

            if (curHistoryData.TimeWorked != newHistoryData.TimeWorked)
            {
                auditDetails.Append("\r\n- Time Worked changed <b>From:</b> ");
                // Minutes are rendered as whole hours plus the remainder, e.g. 75 becomes "1
                // Hour(s) 15 Minute(s)".
                auditDetails.Append((curHistoryData.TimeWorked / 60).ToString());
                auditDetails.Append(" Hour(s) ");
                auditDetails.Append((curHistoryData.TimeWorked % 60).ToString());
                auditDetails.Append(" Minute(s)");
                auditDetails.Append(" <b>To:</b> ");
                auditDetails.Append((newHistoryData.TimeWorked / 60).ToString());
                auditDetails.Append(" Hour(s) ");
                auditDetails.Append((newHistoryData.TimeWorked % 60).ToString());
                auditDetails.Append(" Minute(s)");
            }

            auditHistoryEntry.Entry = auditDetails.ToString();

            SaveAuditHistory(auditHistoryEntry);
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            var auditHistoryEntry = new ProblemAuditHistory();
            auditHistoryEntry.Owner = CurrentRepProxyService.SupportRepresentative;
            auditHistoryEntry.CreatedDate = DateTime.Now;
            auditHistoryEntry.ProblemNumber = txtProblemNumber.Value;
            var entryToLoad = new ProblemWorkHistory();
            var entrySpan = new ProblemWorkHistoryLoadSpan(true);

            if (!String.IsNullOrEmpty(txtEntryID.Value) && int.Parse(txtEntryID.Value) > 0)
            {
                entryToLoad = ProblemWorkHistoryService.Get(int.Parse(txtEntryID.Value), entrySpan);
                // Captured before Delete so the audit text can still describe the removed entry.
                var timeStamp = entryToLoad.CreatedDate;
                var owner = entryToLoad.Owner.Identifier;
                var timeWorked = entryToLoad.TimeWorked;
                var entry = entryToLoad.Entry;

                // The entry is removed before the audit record is written.
                ProblemWorkHistoryService.Delete(entryToLoad);
                                
                var auditDetails = _isKnowledgeEntry ?  new StringBuilder("Known Error Data Override - ") :  new StringBuilder("Problem Data Override - ");
                auditDetails.Append("Work History Deleted.\r\n");
                auditDetails.Append(" \r\n");
                auditDetails.Append("--- Deleted History entry ---\r\n");
                auditDetails.Append(timeStamp.ToString("dd-MMM-yyyy "));
                auditDetails.Append(timeStamp.ToLongTimeString());
                auditDetails.Append(timeStamp.ToString(" (zzz UTC)"));
                auditDetails.Append(" - ");
                if (owner != 0)
                {
                    auditDetails.Append(GetRepName(owner));
                }
                else
                {
                    auditDetails.Append("System");
                }
                auditDetails.Append(" - ");
                auditDetails.Append((timeWorked / 60).ToString());
                auditDetails.Append(" Hour(s) ");
                auditDetails.Append((timeWorked % 60).ToString());
                auditDetails.Append(" Minute(s)");
                auditDetails.Append("\r\n");
                auditDetails.Append("\r\n");
                auditDetails.Append(" - ");
                auditDetails.Append(entry);

                auditHistoryEntry.Entry = auditDetails.ToString();

                SaveAuditHistory(auditHistoryEntry);

                // Unlike the update path, the opener refresh is invoked through execScript before
                // the dialog closes.
                Page.ClientScript.RegisterStartupScript(GetType(), "updateDialog", 
                    "<script type=\"text/javascript\" language=\"JavaScript\">" +
                    "parent.opener.execScript('WorkItem.refreshHistory()');" +
                    "self.close();</script>");
            }
        }

        /// <summary>
        /// Fills the shared history fields of any IHistoryContainer with a new
        /// SupportRepresentative built from the current representative's identifier, the given time
        /// and the given text.
        /// </summary>
        private void PopulateCommonHistoryProperties(IHistoryContainer historyEntry, DateTime timeStamp, string entry)
        {
            historyEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            historyEntry.CreatedDate = timeStamp;
            historyEntry.Entry = entry;
        }

        /// <summary>
        /// Single place where audit entries reach ProblemAuditHistoryService.
        /// </summary>
        private void SaveAuditHistory(ProblemAuditHistory auditHistoryEntry)
        {            
            ProblemAuditHistoryService.Save(auditHistoryEntry);
        }

        /// <summary>
        /// Combines the boxes into minutes: hours that fail to parse count as 0, and minutes that
        /// fail to parse are ignored so the hours remain, e.g. "2" and "x" give 120.
        /// </summary>
        private int GetTimeWorkedInMinutes()
        {
            var totalTimeWorked = 0;
            try
            {
                totalTimeWorked = int.Parse(txtTimeWorkedHr.Text) * 60;
            }
            catch
            {
                totalTimeWorked = 0;
            }

            try
            {
                totalTimeWorked += int.Parse(txtTimeWorkedMin.Text);
            }
            catch
            {
                totalTimeWorked = totalTimeWorked;
            }
            return totalTimeWorked;
        }

        /// <summary>
        /// Opens a RepProxyService for each lookup and disposes it when the name is returned.
        /// </summary>
        private string GetRepName(int RepID)
        {
            using (var rep = new RepProxyService())
            {
                return rep.GetRepFullName(RepID);
            }
        }

        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Handlers are attached before base.OnInit so they are in place before the Load and
        /// postback click events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            btnUpdate.ServerClick += new System.EventHandler(this.btnUpdate_Click);
            btnDelete.ServerClick += new System.EventHandler(this.btnDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
