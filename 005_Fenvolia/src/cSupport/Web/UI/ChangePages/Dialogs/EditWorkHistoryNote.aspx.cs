/*
 * Lets a representative with data-override rights edit or delete one work-history note on a
 * change, from a popup dialog. The first request copies the note type, entry id and change number
 * from the query string into hidden fields. Every request then rebuilds the note type from those
 * fields, but only the first request loads the note text and adjusts the layout. Rep work history
 * carries time worked in minutes, split across hour and minute boxes, while customer work history
 * holds only text. Update and delete each write a change audit entry that describes the before and
 * after state; rep time changes also adjust the service contract's used count, and customer note
 * edits queue a change notification.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
	/// <summary>
	/// Every handler branches on m_changeHistoryType, so each action runs either the rep work
	/// history path or the customer work history path, and a type matching neither does nothing on
	/// postback.
	/// </summary>
	public class EditWorkHistoryNote : LicensedPageBase
	{
		#region Controls

		protected Literal ltlTitle;
		protected Label lblHistoryType;
		protected HtmlInputButton btnUpdate;
		protected HtmlInputButton btnDelete;

		/// <summary>
		/// These hidden inputs carry the query-string values through postbacks, because the query
		/// string is read only on the first request and the later handlers read these fields
		/// instead.
		/// </summary>
		protected HtmlInputHidden txtHistoryType;
		protected HtmlInputHidden txtEntryID;
		protected HtmlInputHidden txtChangeNumber;
		protected HtmlInputHidden txtChangeIdentifier;
		
		protected TextBox txtHistoryNote;
        protected HtmlInputButton btnCancel;
        protected TextBox txtTimeWorkedHr;
        protected TextBox txtTimeWorkedMin;
        protected Panel pnlTimeWorked;
        /// <summary>
        /// UpdateUI shows this row only for customer work history.
        /// </summary>
        protected HtmlTableRow trEditCustHistory;
		#endregion

		/// <summary>
		/// Rebuilt on every request in Page_Load from txtHistoryType, because a plain field does
		/// not survive between requests; None means neither edit path applies.
		/// </summary>
		private HistoryTypes m_changeHistoryType = HistoryTypes.None;
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The override permission is checked before anything else, so a rep without it never
            // reaches the loading or saving code.
            if (!CurrentRepProxyService.AllowDataOverride)
                DenyPermission();

			if (!this.Page.IsPostBack)
			{
				// A missing query value becomes an empty string rather than null, so the later
				// IsNullOrEmpty checks see a consistent value.
				this.txtHistoryType.Value = (Request.QueryString["Type"] != null ? Request.QueryString["Type"] : string.Empty);
				this.txtEntryID.Value = (Request.QueryString["ID"] != null ? Request.QueryString["ID"] : string.Empty);
				this.txtChangeNumber.Value = (Request.QueryString["ChangeNumber"] != null ? Request.QueryString["ChangeNumber"] : string.Empty);
			}

            // The Type value must be numeric on every request, because int.Parse is applied to the
            // hidden field; any number other than the two work history types maps to None.
            switch ((Fenvolia.cSupport.Enums.HistoryTypes)int.Parse(this.txtHistoryType.Value))
            {
                case Fenvolia.cSupport.Enums.HistoryTypes.CustomerWorkHistory:
                    this.m_changeHistoryType = HistoryTypes.CustomerWorkHistory;
                    break;
                case Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory:
                    this.m_changeHistoryType = HistoryTypes.RepWorkHistory;
                    break;
                default:
                    this.m_changeHistoryType = HistoryTypes.None;
                    break;
            }

			// Loading runs only on the first request, so text the user typed is not overwritten by
			// the stored note when the form posts back.
			if (!this.Page.IsPostBack)
			{
				this.LoadValuesFromEntry();
				this.UpdateUI();
			}
		}

		#region Methods

		/// <summary>
		/// Sets the dialog title and label from the note type and toggles the rows that apply; for
		/// None neither case matches and both titles become empty.
		/// </summary>
		private void UpdateUI()
		{
			string historyTypeTitle = "";
			switch (this.m_changeHistoryType)
			{
				case HistoryTypes.CustomerWorkHistory:
					historyTypeTitle = "Edit Customer Work History";
                    this.trEditCustHistory.Visible = true;
                    this.pnlTimeWorked.Visible = false;
					break;
				case HistoryTypes.RepWorkHistory:
                    this.trEditCustHistory.Visible = false;
					historyTypeTitle = "Edit Work History";
					break;
			}

			this.lblHistoryType.Text = historyTypeTitle;
			this.ltlTitle.Text = historyTypeTitle;
		}

		/// <summary>
		/// Fills the edit boxes from the stored note. For rep work history the entry is fetched
		/// only when the id is a positive number, and its stored minutes are split into hours and
		/// minutes. For customer work history the time panel is hidden and the note is fetched by
		/// id without the positive-id check, so that id must parse.
		/// </summary>
		private void LoadValuesFromEntry()
		{
            ChangeWorkHistory historyEntry = new ChangeWorkHistory();
            ChangeWorkHistoryLoadSpan Ls = new ChangeWorkHistoryLoadSpan(true);
            if (this.m_changeHistoryType == HistoryTypes.RepWorkHistory)
            {
                if (!string.IsNullOrEmpty(this.txtEntryID.Value) && int.Parse(this.txtEntryID.Value) > 0)
                {
                    historyEntry = ChangeWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);

                    if (historyEntry.Identifier > 0)
                    {
                        int TimeWorked = 0;
                        // Notes are saved with angle brackets escaped, so decoding here shows the
                        // user the plain text again.
                        this.txtHistoryNote.Text = System.Web.HttpUtility.HtmlDecode(historyEntry.Entry);

                        try
                        {
                            TimeWorked = historyEntry.TimeWorked;
                        }
                        catch
                        {
                            TimeWorked = 0;
                        }

                        // Integer division and remainder split the minutes, e.g. 135 gives 2 hours
                        // and 15 minutes.
                        this.txtTimeWorkedHr.Text = (TimeWorked / 60).ToString();
                        this.txtTimeWorkedMin.Text = (TimeWorked % 60).ToString();

                        return;
                    }
                }
            }
            else if (this.m_changeHistoryType == HistoryTypes.CustomerWorkHistory)
            {
                this.pnlTimeWorked.Visible = false;
                ChangeCustomerWorkHistory histEntry = new ChangeCustomerWorkHistory();
                ChangeCustomerWorkHistoryLoadSpan custHistLS = new ChangeCustomerWorkHistoryLoadSpan(true);

                histEntry = ChangeCustomerWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), custHistLS);
                this.txtHistoryNote.Text = System.Web.HttpUtility.HtmlDecode(histEntry.Entry);
            }
		}

		/// <summary>
		/// Returns the stored text of the rep work history entry named by txtEntryID. It returns an
		/// empty string when the id is empty or not positive, or when the fetched entry has no
		/// positive identifier.
		/// </summary>
		private string GetHistoryEntryText()
		{
			ChangeWorkHistory tempEntItem = new ChangeWorkHistory();
			ChangeWorkHistoryLoadSpan Ls = new ChangeWorkHistoryLoadSpan(true);

			if (!string.IsNullOrEmpty(this.txtEntryID.Value) && int.Parse(this.txtEntryID.Value) > 0) 
			{
				tempEntItem = ChangeWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);

					if (tempEntItem.Identifier > 0)
					{
						return tempEntItem.Entry;
					}
				    else
					    return "";
			}
			else
				return "";
		}

		/// <summary>
		/// Saves the edited note. Both branches load the entry twice: one copy is changed and
		/// saved, and the other keeps the stored values. The audit entry and, for rep notes, the
		/// contract time adjustment compare old against new using these two copies. Nothing happens
		/// unless the id is a positive number.
		/// </summary>
		private void btnUpdate_Click(object Source, System.EventArgs e)
		{
            if (this.m_changeHistoryType == HistoryTypes.RepWorkHistory)
            {
                ChangeWorkHistory updHistoryData = new ChangeWorkHistory();
                ChangeWorkHistory curHistoryData = new ChangeWorkHistory();
                ChangeWorkHistoryLoadSpan Ls = new ChangeWorkHistoryLoadSpan(true);
                if (!string.IsNullOrEmpty(this.txtEntryID.Value) && int.Parse(this.txtEntryID.Value) > 0)
                {
                    updHistoryData = ChangeWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);
                    curHistoryData = ChangeWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);

                    // Only < and > are escaped before storing, which matches the HtmlDecode used
                    // when the note is loaded into the text box.
                    updHistoryData.Entry = this.txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                    // The rep note gets the current time as its created date, while the audit text
                    // is built from the before-image and so reports the original date.
                    updHistoryData.CreatedDate = DateTime.Now;
                    // The owner is rebuilt from the before-image's identifier, so the original
                    // author is kept rather than the editing rep.
                    updHistoryData.Owner = new SupportRepresentative(curHistoryData.Owner.Identifier);

                    if (!string.IsNullOrEmpty(this.txtChangeNumber.Value))
                        updHistoryData.ChangeNumber = this.txtChangeNumber.Value;

                    // Time is recomputed only when at least one box has text; with both boxes
                    // empty, the loaded TimeWorked stays as it was.
                    if ((this.txtTimeWorkedHr.Text.Trim() != "") || (this.txtTimeWorkedMin.Text.Trim() != ""))
                    {
                        updHistoryData.TimeWorked = this.GetTimeWorkedInMinutes();
                        string HourNum = (updHistoryData.TimeWorked / 60).ToString();
                        string MinNum = (updHistoryData.TimeWorked % 60).ToString();

                        // A note left empty but with time entered gets generated text, e.g. 135
                        // minutes gives "- Recorded 2 hour(s) and 15 minute(s) of time worked.",
                        // so the save check below passes.
                        if (updHistoryData.Entry == "")
                        {
                            updHistoryData.Entry = string.Format("- Recorded {0} hour(s) and {1} minute(s) of time worked.", HourNum, MinNum);
                        }
                    }

                    // Empty notes are neither saved nor audited.
                    if (updHistoryData.Entry.Trim().Length > 0)
                    {
                        ChangeWorkHistoryService.Save(updHistoryData);
                        this.CreateEditAuditHistory(curHistoryData, updHistoryData);
                    }

                    // This runs whether or not the note was saved; the method compares the minutes
                    // of the two copies itself.
                    this.ApplyTimeWorkedChangesToServiceContract(updHistoryData, curHistoryData);

                    // The startup script asks the opening window to refresh its history list and
                    // then closes this dialog.
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "<script language=\"JavaScript\">parent.opener.WorkItem.refreshHistory();self.close();</script>");
                }
            }
            else if (this.m_changeHistoryType == HistoryTypes.CustomerWorkHistory)
            {
                ChangeCustomerWorkHistory updHistoryData = new ChangeCustomerWorkHistory();
                ChangeCustomerWorkHistory curHistoryData = new ChangeCustomerWorkHistory();
                ChangeCustomerWorkHistoryLoadSpan Ls = new ChangeCustomerWorkHistoryLoadSpan(true);
                if (!string.IsNullOrEmpty(this.txtEntryID.Value) && int.Parse(this.txtEntryID.Value) > 0)
                {
                    updHistoryData = ChangeCustomerWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);
                    curHistoryData = ChangeCustomerWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);
                    // Customer notes get no time or date change here: only the text, owner and
                    // change number are updated.
                    updHistoryData.Entry = this.txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                    updHistoryData.Owner = new SupportRepresentative(curHistoryData.Owner.Identifier);

                    if (!string.IsNullOrEmpty(this.txtChangeNumber.Value))
                        updHistoryData.ChangeNumber = this.txtChangeNumber.Value;

                    if (updHistoryData.Entry.Trim().Length > 0)
                    {
                        ChangeCustomerWorkHistoryService.Save(updHistoryData);
                        // The notification is queued after the save and before the audit entry.
                        this.PlaceCWHNotificationsInQueue(ChangeNotificationEvent.AddWorkHistoryNote, updHistoryData);
                        this.CreateEditAuditHistory(curHistoryData, updHistoryData);
                    }

                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "<script language=\"JavaScript\">parent.opener.WorkItem.refreshHistory();self.close();</script>");
                }
            }
		}

        /// <summary>
        /// Builds the audit text for a rep note edit. The headline names what changed: both note
        /// and time, only the note, or otherwise time. It then names the original entry by its
        /// creation date, long time and UTC offset, and by its author, or "System" when the owner
        /// id is 0. From/To lines follow, with minutes shown as hours and minutes, e.g. 90 to 45
        /// reads 1 Hour(s) 30 Minute(s) To 0 Hour(s) 45 Minute(s).
        /// </summary>
        private void CreateEditAuditHistory(ChangeWorkHistory curHistoryData, ChangeWorkHistory newHistoryData)
        {
            ChangeAuditHistory editAuditHistory = new ChangeAuditHistory();
            editAuditHistory.Owner = CurrentRepProxyService.SupportRepresentative;
            editAuditHistory.CreatedDate = DateTime.Now;
            editAuditHistory.ChangeNumber = this.txtChangeNumber.Value;

            StringBuilder editEntry = new StringBuilder("Change Data Override");
            if ((curHistoryData.Entry != newHistoryData.Entry) && (curHistoryData.TimeWorked != newHistoryData.TimeWorked))
            {
                editEntry.Append(" - History note and Time Worked changed for ");
            }
            else if (curHistoryData.Entry != newHistoryData.Entry)
            {
                editEntry.Append(" - History note changed for ");
            }
            else
            {
                editEntry.Append(" - Time Worked changed for ");
            }


            editEntry.Append(" Work History\r\nentry created on ");
            // The "zzz" format used below inserts the local UTC offset, such as +02:00, after the
            // long time string.
            editEntry.Append(curHistoryData.CreatedDate.ToString("dd-MMM-yyyy "));
            editEntry.Append(curHistoryData.CreatedDate.ToLongTimeString());
            editEntry.Append(curHistoryData.CreatedDate.ToString(" (zzz UTC)"));
            editEntry.Append(" by ");

            if (curHistoryData.Owner.Identifier != 0)
                editEntry.Append(this.GetRepName(curHistoryData.Owner.Identifier));
            else
                editEntry.Append("System");
            editEntry.Append("\r\n");
            if (curHistoryData.Entry != newHistoryData.Entry)
            {
                // The From and To labels are stored with <b> tags inside the audit text.
                editEntry.Append("\r\n- History Note changed <b>From:</b> ");
                editEntry.Append(curHistoryData.Entry);
                editEntry.Append(" <b>To:</b> ");
                editEntry.Append(newHistoryData.Entry);
            }

            if (curHistoryData.TimeWorked != newHistoryData.TimeWorked)
            {
                editEntry.Append("\r\n- Time Worked changed <b>From:</b> ");
                editEntry.Append((curHistoryData.TimeWorked / 60).ToString());
                editEntry.Append(" Hour(s) ");
                editEntry.Append((curHistoryData.TimeWorked % 60).ToString());
                editEntry.Append(" Minute(s)");
                editEntry.Append(" <b>To:</b> ");
                editEntry.Append((newHistoryData.TimeWorked / 60).ToString());
                editEntry.Append(" Hour(s) ");
                editEntry.Append((newHistoryData.TimeWorked % 60).ToString());
                editEntry.Append(" Minute(s)");
            }

            editAuditHistory.Entry = editEntry.ToString();

            this.SaveAuditHistory(editAuditHistory);
        }

        /// <summary>
        /// Keeps the service contract's used time in step with a rep note's time change. It acts
        /// only when the minutes differ and the ServiceContractIdentifier query value is a positive
        /// number. That value must be present whenever the time changed, because int.Parse reads it
        /// only after the time check passes.
        /// </summary>
        private void ApplyTimeWorkedChangesToServiceContract(ChangeWorkHistory newHistory, ChangeWorkHistory oldHistory)
        {
            bool timeWorkedChanged = oldHistory.TimeWorked != newHistory.TimeWorked;

            // As on the incident's dialog, the time is applied only to a change with a contract.
            if (timeWorkedChanged && int.Parse(Request.QueryString["ServiceContractIdentifier"]) > 0)
            {
                ServiceContractLoadSpan scLs = new ServiceContractLoadSpan();
                scLs.UsedCount.Load = true;
                scLs.ModifiedBy.Load = true;
                scLs.ModifiedDate.Load = true;
                scLs.Author.Load = true;
                scLs.Name.Load = true;

                ServiceContract scEntity = ServiceContractService.Get(int.Parse(Request.QueryString["ServiceContractIdentifier"]), scLs);
                scEntity.ModifiedDate = DateTime.Now;
                scEntity.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

                // The change is loaded by the note's ChangeNumber, and its ServiceContract is
                // passed to the work item audit text.
                Change wItem = ChangeService.Get(newHistory.ChangeNumber, new ChangeLoadSpan(false));

                // Equal times never reach this point, so false here means time was reduced.
                bool timeAdded = oldHistory.TimeWorked < newHistory.TimeWorked;
                int changeNumber = 0;

                string SCHAuditEntry = string.Empty;
                string WIHAuditEntry = string.Empty;

                // For example, old 90 and new 120 add 30 minutes to UsedCount. Old 120 and new 45
                // restore 75 minutes, and a UsedCount of 50 would fall to -25 and is clamped to 0.
                if (timeAdded)
                {
                    // changeNumber holds the difference in minutes.
                    changeNumber = newHistory.TimeWorked - oldHistory.TimeWorked;
                    scEntity.UsedCount += changeNumber;

                    SCHAuditEntry = ServiceContractAuditHistoryService.AuditServiceContractTimeUsed(wItem, changeNumber);
                    WIHAuditEntry = ServiceContractAuditHistoryService.AuditWorkItemTimeUsed(wItem.ServiceContract, changeNumber);
                }
                else
                {
                    changeNumber = oldHistory.TimeWorked - newHistory.TimeWorked;
                    scEntity.UsedCount -= changeNumber;

                    if (scEntity.UsedCount < 0)
                        scEntity.UsedCount = 0;

                    SCHAuditEntry = ServiceContractAuditHistoryService.AuditServiceContractTimeRestored(wItem, changeNumber);
                    WIHAuditEntry = ServiceContractAuditHistoryService.AuditWorkItemTimeRestored(wItem.ServiceContract, changeNumber);
                }

                // The contract is saved before its audit rows are written.
                ServiceContractService.Save(scEntity);

                // audit both service contract and Incident
                ServiceContractAuditHistory scAuditH = new ServiceContractAuditHistory();
                scAuditH.CreatedDate = DateTime.Now;
                scAuditH.Entry = SCHAuditEntry;
                scAuditH.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                scAuditH.ServiceContract = new ServiceContract(scEntity.Identifier);

                // The contract audit is always saved, while the incident audit below is skipped
                // when its text is blank.
                ServiceContractAuditHistoryService.Save(scAuditH);

                IncidentAuditHistory iAuditH = new IncidentAuditHistory();
                iAuditH.CreatedDate = DateTime.Now;
                iAuditH.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                // The incident audit is keyed by the note's change number.
                iAuditH.IncidentNumber = newHistory.ChangeNumber;
                iAuditH.Entry = WIHAuditEntry;

                if (iAuditH.Entry.Trim().Length > 0)
                {
                    IncidentAuditHistoryService.Save(iAuditH);
                }
            }
        }

        /// <summary>
        /// Customer version of the audit text. The headline gains " - Customer History note changed
        /// for " only when the text differs, and only a note From/To line can follow, since
        /// customer notes carry no time.
        /// </summary>
        private void CreateEditAuditHistory(ChangeCustomerWorkHistory curHistoryData, ChangeCustomerWorkHistory newHistoryData)
        {	
            ChangeAuditHistory editAuditHistory = new ChangeAuditHistory();
            editAuditHistory.Owner = CurrentRepProxyService.SupportRepresentative;
            editAuditHistory.CreatedDate = DateTime.Now;
            editAuditHistory.ChangeNumber = this.txtChangeNumber.Value;

            StringBuilder editEntry = new StringBuilder("Change Data Override");
            if (curHistoryData.Entry != newHistoryData.Entry)
            {
                editEntry.Append(" - Customer History note changed for ");
            }
            
                editEntry.Append(" Customer History\r\nentry created on ");
                editEntry.Append(curHistoryData.CreatedDate.ToString("dd-MMM-yyyy "));
                editEntry.Append(curHistoryData.CreatedDate.ToLongTimeString());
                editEntry.Append(curHistoryData.CreatedDate.ToString(" (zzz UTC)"));
                editEntry.Append(" by ");

                if (curHistoryData.Owner.Identifier != 0)
                    editEntry.Append(this.GetRepName(curHistoryData.Owner.Identifier));
                else
                    editEntry.Append("System");
                editEntry.Append("\r\n");
            if (curHistoryData.Entry != newHistoryData.Entry)
            {
                editEntry.Append("\r\n- Customer History Note changed <b>From:</b> ");
                editEntry.Append(curHistoryData.Entry);
                editEntry.Append(" <b>To:</b> ");
                editEntry.Append(newHistoryData.Entry);
            }
            editAuditHistory.Entry = editEntry.ToString();

            this.SaveAuditHistory(editAuditHistory);
        }
		
		/// <summary>
		/// Deletes the note and records a change audit entry for it. The stored date, owner,
		/// minutes and text are read into locals before Delete, and the audit text is built from
		/// those locals afterwards. Nothing is deleted or audited unless the id is a positive
		/// number.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
		    if (this.m_changeHistoryType == HistoryTypes.RepWorkHistory)
            {
                ChangeAuditHistory delAuditHistory = new ChangeAuditHistory();
                delAuditHistory.Owner = CurrentRepProxyService.SupportRepresentative;
                delAuditHistory.CreatedDate = DateTime.Now;
                delAuditHistory.ChangeNumber = this.txtChangeNumber.Value;

                ChangeWorkHistory delHistoryData = new ChangeWorkHistory();
                ChangeWorkHistoryLoadSpan Ls = new ChangeWorkHistoryLoadSpan(true);
                if (!string.IsNullOrEmpty(this.txtEntryID.Value) && int.Parse(this.txtEntryID.Value) > 0)
                {
                    delHistoryData = ChangeWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);
                    DateTime tmpDate = delHistoryData.CreatedDate;
                    int tmpOwner = delHistoryData.Owner.Identifier;
                    int tmpHrsWorked = delHistoryData.TimeWorked;
                    string tmpNote = delHistoryData.Entry;

                    ChangeWorkHistoryService.Delete(delHistoryData);

                    StringBuilder delEntry = new StringBuilder("Change Data Override - ");
                    delEntry.Append("Work History Deleted.\r\n \r\n--- Deleted History entry ---\r\n");
                    delEntry.Append(tmpDate.ToString("dd-MMM-yyyy "));
                    delEntry.Append(tmpDate.ToLongTimeString());
                    delEntry.Append(tmpDate.ToString(" (zzz UTC)"));
                    delEntry.Append(" - ");

                    if (tmpOwner != 0)
                        delEntry.Append(this.GetRepName(tmpOwner));
                    else
                        delEntry.Append("System");

                    delEntry.Append(" - ");
                    // Rep deletions record the time as hours and minutes, e.g. 135 gives 2 Hour(s)
                    // 15 Minute(s); customer deletions leave this part out.
                    delEntry.Append((tmpHrsWorked / 60).ToString());
                    delEntry.Append(" Hour(s) ");
                    delEntry.Append((tmpHrsWorked % 60).ToString());
                    delEntry.Append(" Minute(s)");

                    delEntry.Append("\r\n\r\n - ");
                    delEntry.Append(tmpNote);

                    delAuditHistory.Entry = delEntry.ToString();

                    this.SaveAuditHistory(delAuditHistory);
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "<script language=\"JavaScript\">parent.opener.WorkItem.refreshHistory();self.close();</script>");
                }
            }
            else if (this.m_changeHistoryType == HistoryTypes.CustomerWorkHistory)
            {
                ChangeAuditHistory delAuditHistory = new ChangeAuditHistory();
                delAuditHistory.Owner = CurrentRepProxyService.SupportRepresentative;
                delAuditHistory.CreatedDate = DateTime.Now;
                delAuditHistory.ChangeNumber = this.txtChangeNumber.Value;

                ChangeCustomerWorkHistory delHistoryData = new ChangeCustomerWorkHistory();
                ChangeCustomerWorkHistoryLoadSpan Ls = new ChangeCustomerWorkHistoryLoadSpan(true);
                if (!string.IsNullOrEmpty(this.txtEntryID.Value) && int.Parse(this.txtEntryID.Value) > 0)
                {
                    delHistoryData = ChangeCustomerWorkHistoryService.Get(int.Parse(this.txtEntryID.Value), Ls);
                    DateTime tmpDate = delHistoryData.CreatedDate;
                    int tmpOwner = delHistoryData.Owner.Identifier;
                    string tmpNote = delHistoryData.Entry;
                    ChangeCustomerWorkHistoryService.Delete(delHistoryData);

                    StringBuilder delEntry = new StringBuilder("Change Data Override - ");
                    delEntry.Append("Work History Deleted.\r\n \r\n--- Deleted History entry ---\r\n");
                    delEntry.Append(tmpDate.ToString("dd-MMM-yyyy "));
                    delEntry.Append(tmpDate.ToLongTimeString());
                    delEntry.Append(tmpDate.ToString(" (zzz UTC)"));
                    delEntry.Append(" - ");
                    if (tmpOwner != 0)
                        delEntry.Append(this.GetRepName(tmpOwner));
                    else
                        delEntry.Append("System");
                    delEntry.Append("\r\n\r\n - ");
                    delEntry.Append(tmpNote);

                    delAuditHistory.Entry = delEntry.ToString();

                    this.SaveAuditHistory(delAuditHistory);
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "<script language=\"JavaScript\">parent.opener.WorkItem.refreshHistory();self.close();</script>");
                }
            }
		}

		/// <summary>
		/// Stamps an entry through IHistoryContainer with the current rep as owner, plus the given
		/// time and text.
		/// </summary>
		private void PopulateCommonHistoryProperties(IHistoryContainer historyEntry, DateTime timeStamp, string entry)
		{
			historyEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			historyEntry.CreatedDate = timeStamp;
			historyEntry.Entry = entry;
		}

		/// <summary>
		/// Every change audit entry from this dialog is saved through this method.
		/// </summary>
		private void SaveAuditHistory(ChangeAuditHistory auditHistoryEntry)
		{
			ChangeAuditHistoryService.Save(auditHistoryEntry);						
		}

        /// <summary>
        /// Converts the two boxes to minutes as hours times 60 plus minutes. A box that does not
        /// parse adds nothing, so "" and "30" give 30, and "2" with "x" gives 120.
        /// </summary>
        private int GetTimeWorkedInMinutes()
        {
            int timeWorkedMin = 0;
            try
            {
                timeWorkedMin = int.Parse(txtTimeWorkedHr.Text) * 60;
            }
            catch
            { //dropdown or textbox is empty
                timeWorkedMin = 0;
            }

            try
            {
                timeWorkedMin += int.Parse(txtTimeWorkedMin.Text);
            }
            catch
            { //dropdown or textbox is empty
                timeWorkedMin = timeWorkedMin;
            }
            return timeWorkedMin;
        }

        /// <summary>
        /// The using block disposes the RepProxyService after each lookup.
        /// </summary>
        private string GetRepName(int RepID)
        {
            using (RepProxyService rps = new RepProxyService())
                return rps.GetRepFullName(RepID);
        }
		#endregion
        /// <summary>
        /// Redirecting with true ends the current response, so the caller's remaining code does not
        /// run.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Queues one change notification for a customer note. It loads the change by
        /// txtChangeNumber with its author, assignee and previous assignee, and records their
        /// identifiers, the current rep as initiator and the note text as the message. The event
        /// recorded is AddWorkHistoryNote, and an empty change number is stored as "0".
        /// </summary>
        private void PlaceCWHNotificationsInQueue(ChangeNotificationEvent events, ChangeCustomerWorkHistory notification)
        {
            ChangeLoadSpan ls = new ChangeLoadSpan(false);
            ls.Author.Load = true;
            ls.Assignee.Load = true;
            ls.PreviousAssignee.Load = true;
            Change change = ChangeService.Get(this.txtChangeNumber.Value, ls);
            string AuthorId = change.Author.Identifier.ToString();
            string OldAssigneeId = change.PreviousAssignee.Identifier.ToString();
            string supportRepId = change.Assignee.Identifier.ToString();
            string changeId = change.Identifier.ToString();


            ChangeNotification ntf = new ChangeNotification();
            ntf.Assignee = new SupportRepresentative(supportRepId != string.Empty ? int.Parse(supportRepId) : 0);
            ntf.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            ntf.ChangeNumber = !string.IsNullOrEmpty(this.txtChangeNumber.Value) ? this.txtChangeNumber.Value : "0";
            ntf.Change = new Change(changeId != string.Empty ? int.Parse(changeId) : 0);
            ntf.Author = new SupportRepresentative(AuthorId != string.Empty ? int.Parse(AuthorId) : 0);
            ntf.OldAssignee = new SupportRepresentative(OldAssigneeId != string.Empty ? int.Parse(OldAssigneeId) : 0);
            ntf.DateCreated = DateTime.Now;
            ntf.ChangeEvent = ChangeNotificationEvent.AddWorkHistoryNote;
            ntf.Message = notification.Entry;

            ChangeNotificationService.Save(ntf);
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Page_Load and the button handlers before base.OnInit, so
        /// they are in place when the page raises Load and the click events.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnUpdate.ServerClick += new System.EventHandler(this.btnUpdate_Click);
            this.btnDelete.ServerClick += new EventHandler(btnDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
	}
}
