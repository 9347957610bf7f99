/*
 * Renders one knowledge entry, named by SourceEntryIdentifier, as read-only HTML for printing.
 * CurrentEntry loads the entry once with its author, category and feedback, and every other method
 * reads it. Page_Load fills the literals, appends the audit history, and then sets the category,
 * status, configuration-driven visibility and feedback sections in that order. LoadFeedback relies
 * on UpdateUIFromConfig having already set tblFeedback.Visible, so the order of those last two
 * calls matters.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.KBasePages.UserControls
{
	public class PrintKnowledgeEntryControl : PrintControl
	{
        #region Controls

		protected Label lblCategorization;
		protected Literal lstCategories;
		protected Label lblNumber;
		protected Literal txtNumber;
		protected Label lblAuthor;
		protected Literal txtAuthor;
		protected Label lblCreated;
		protected Literal txtCreated;
		protected Label lblStatus;
		protected Literal ddlStatus;
		protected Label lblSource;
		protected Literal txtSource;
		protected Literal txtIssueDescription;
		protected Literal txtIssueResolution;
		protected Label lblCause;
		protected Literal txtCause;
		protected Label lblSteps;
		protected Literal txtSteps;
		protected Label lblErrorMessages;
		protected Literal txtErrorMessages;
		protected Label lblURLs;
		protected Literal txtReasonForDecline;
		protected HtmlTable tblDeclineReason;
		protected Literal txtURLs;
		protected Literal txtAuditHistory;
		protected HtmlTable tblFeedback;        
		protected Label uxLabel_Average;
		protected Label uxLabel_Total;
		protected Label uxLabel_Votes;
		protected HtmlGenericControl uxDiv_Rated;
		protected HtmlGenericControl uxDiv_Unrated;
        protected HtmlTable tblComments;

		#endregion

        #region Properties

        /// <summary>
        /// Cache for CurrentEntry; null until the first read.
        /// </summary>
        private KnowledgeEntry _entry = null;
        /// <summary>
		/// Gets the Entry this user control will output as HTML.
		/// </summary>
		/// <value>A KnowledgeEntry.</value> 
        public KnowledgeEntry CurrentEntry
        {
            get
            {
                //caching
                if (null == _entry)
                {
                    // Loads once per control instance, and later reads return the cached entry.
                    // The load span requests the author's display name and approver flag, the
                    // category's call script and entry, and each feedback item's rating, author,
                    // date and text.
                    try
                    {
                        KnowledgeEntryLoadSpan loadSpan = new KnowledgeEntryLoadSpan(true);
                        loadSpan.Author.DisplayName.Load = true;
                        loadSpan.Author.IsKnowledgeApprover.Load = true;
                        loadSpan.Category.CallScript.Load = true;
                        loadSpan.Category.Entry.Load = true;
                        loadSpan.Feedback.Load = true;
                        loadSpan.Feedback.Rating.Load = true;
                        loadSpan.Feedback.Author.Load = true;
                        loadSpan.Feedback.CreatedDate.Load = true;
                        loadSpan.Feedback.Entry.Load = true;
                        _entry = KnowledgeEntryService.Get(int.Parse(SourceEntryIdentifier), loadSpan);
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(new FenvoliaException("Unable to get the specified Knowledge Entry", ex) { AdditionalInformation = { { "Knowledge Entry Identifier", SourceEntryIdentifier } } });
                        // On failure the error is published with the identifier and the user is
                        // redirected; passing true ends the response, so a null entry is never
                        // returned to Page_Load.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                return _entry;
            }
        }
        #endregion

        #region Page Event Handlers

        /// <summary>
        /// Page Load Event Handler
        /// </summary>
        /// <param name="sender">Object firing the event.</param>
        /// <param name="e">Event arguments.</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Single-line fields such as author and source are HTML-encoded before going into the
            // literals.
            txtAuthor.Text = HttpUtility.HtmlEncode(CurrentEntry.Author.DisplayName);
            txtIssueDescription.Text = CurrentEntry.Problem;
            txtIssueResolution.Text = CurrentEntry.Resolution;
            txtCreated.Text = DateFormatter.FormatDate(CurrentEntry.CreatedDate);
            txtNumber.Text = CurrentEntry.Number;
            txtSource.Text = HttpUtility.HtmlEncode(CurrentEntry.Source);
            // Multi-line text is encoded first and only then are CR LF and lone CR replaced with
            // <br />, so the inserted tags are not encoded themselves; a lone LF is left
            // unchanged.
            txtCause.Text = HttpUtility.HtmlEncode(CurrentEntry.Cause).Replace("\r\n", "<br />").Replace("\r", "<br />");
            txtSteps.Text = HttpUtility.HtmlEncode(CurrentEntry.SolutionSteps).Replace("\r\n", "<br />").Replace("\r", "<br />");
            txtErrorMessages.Text = HttpUtility.HtmlEncode(CurrentEntry.ErrorMessage).Replace("\r\n", "<br />").Replace("\r", "<br />");
            txtURLs.Text = HttpUtility.HtmlEncode(CurrentEntry.WebLink).Replace("\r\n", "<br />").Replace("\r", "<br />");
            txtReasonForDecline.Text = HttpUtility.HtmlEncode(CurrentEntry.DeclineComment).Replace("\r\n", "<br />").Replace("\r", "<br />");
            //load audit history
            KnowledgeEntryAuditHistoryLoadSpan ag = new KnowledgeEntryAuditHistoryLoadSpan(false);
            // The span starts from false, so only the owner's name, the text and the creation date
            // are loaded for each history item.
            ag.Owner.DisplayName.Load = true;
            ag.Entry.Load = true;
            ag.CreatedDate.Load = true;
            KnowledgeEntryAuditHistoryCollection entries = KnowledgeEntryAuditHistoryCollectionService.Get(ag, CurrentEntry.Identifier);

            foreach (KnowledgeEntryAuditHistory entry in entries)
            {
                // Each item becomes date - owner, a break, the encoded text with its line breaks,
                // then a blank line; Text is appended to, so items appear in the order the
                // collection returns them.
                txtAuditHistory.Text += DateFormatter.FormatDate(entry.CreatedDate);
                txtAuditHistory.Text += " - ";
                txtAuditHistory.Text += HttpUtility.HtmlEncode(entry.Owner.DisplayName);
                txtAuditHistory.Text += "<br />";
                txtAuditHistory.Text += HttpUtility.HtmlEncode(entry.Entry).Replace("\r\n", "<br />").Replace("\r", "<br />");
                txtAuditHistory.Text += "<br /><br />";
            }
            LoadCategoryFieldValue();
            UpdateStatusOptions();
            UpdateUIFromConfig();
            // Must follow UpdateUIFromConfig, which decides whether tblFeedback is visible.
            LoadFeedback();
        }

        #endregion

        #region Methods
        private void UpdateStatusOptions()
        {
            KnowledgeApprovalStatusTypes approvalStatus = CurrentEntry.ApprovalStatus;
            // Matches on the status's string form; any text not listed falls to the default and
            // shows In Progress, as In Progress itself does.
            switch (approvalStatus.ToString())
            {
                case "In Progress":
                default:
                    ddlStatus.Text = "In Progress";
                    break;
                case "Pending Approval":
                    ddlStatus.Text = "Pending Approval";
                    break;
                case "Approved External":
                    ddlStatus.Text = "Approved External";
                    break;
                case "Approved Internal":
                    ddlStatus.Text = "Approved Internal";
                    break;
                case "Declined":
                    ddlStatus.Text = "Declined";
                    // The decline-reason table is shown only for declined entries with a non-empty
                    // comment; otherwise it keeps the visibility set in markup.
                    if (CurrentEntry.DeclineComment.Length > 0) { tblDeclineReason.Visible = true; }
                    break;
            }
        }

        private void UpdateUIFromConfig()
        {
            // The category label and value follow the incident Categories setting, and the
            // feedback table follows the knowledge UseFeedback setting.
            Fenvolia.cSupport.Data.Proxy.Config.IncidentConfig config = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident;
            if (config.Categories.Enabled)
            {
                lblCategorization.Visible = true;
                lstCategories.Visible = true;
            }
            else
            {
                lblCategorization.Visible = false;
                lstCategories.Visible = false;
            }

            //Feedback
            tblFeedback.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Knowledge.UseFeedback;
        }

        /// <summary>
        /// Outputs the category of the current entry.
        /// </summary>
        private void LoadCategoryFieldValue()
        {
            // The display text is whatever the category's ToString returns.
            lstCategories.Text = CurrentEntry.Category.ToString();
        }
        
        private void LoadFeedback()
        {
            // When feedback is turned off, neither comments nor rating are filled.
            if (tblFeedback.Visible)
            {
                LoadComments();
                LoadRating();
            }
        }

        private void LoadComments()
        {
            foreach (KnowledgeEntryFeedback feedback in CurrentEntry.Feedback)
            {
                // Feedback with empty comment text adds no row.
                if (feedback.Entry != string.Empty)
                {
                    // Each row holds five cells: the comment at 98% width, a spacer, the author, a
                    // spacer and the creation date; InnerText HTML-encodes the comment, author and
                    // date.
                    HtmlTableRow row = new HtmlTableRow();
                    HtmlTableCell cell = new HtmlTableCell();
                    cell.InnerText = feedback.Entry;
                    cell.Width = "98%";
                    row.Cells.Add(cell);
                    cell = new HtmlTableCell();
                    cell.InnerHtml = "&nbsp;";
                    cell.Width = "1";
                    row.Cells.Add(cell);
                    cell = new HtmlTableCell();
                    cell.InnerText = feedback.Author;
                    cell.NoWrap = true;
                    cell.Width = "1%";
                    row.Cells.Add(cell);
                    cell = new HtmlTableCell();
                    cell.InnerHtml = "&nbsp;";
                    cell.Width = "1";
                    row.Cells.Add(cell);
                    cell = new HtmlTableCell();
                    cell.InnerText = feedback.CreatedDate.ToString();
                    cell.NoWrap = true;
                    cell.Width = "1%";
                    row.Cells.Add(cell);
                    tblComments.Rows.Add(row);
                }
            }
        }

        private void LoadRating()
        {
            // With no votes, only the unrated block is shown and the labels are left unset.
            if (CurrentEntry.TotalVotes == 0)
            {
                uxDiv_Unrated.Visible = true;
                uxDiv_Rated.Visible = false;
            }
            else
            {
                uxDiv_Unrated.Visible = false;
                uxDiv_Rated.Visible = true;
                // The label agrees with the count: 1 gives 1 vote, and 4 gives 4 votes.
                if (CurrentEntry.TotalVotes == 1)
                {
                    uxLabel_Votes.Text = "vote";
                }
                else {
                    uxLabel_Votes.Text = "votes";
                }
                uxLabel_Total.Text = CurrentEntry.TotalVotes.ToString();
                // N2 gives two decimals with group separators in the current culture, so 3.6667
                // becomes 3.67.
                uxLabel_Average.Text = CurrentEntry.AverageRating.ToString("N2");
            }
        }
        #endregion

        #region Web Form Designer generated code

        /// <summary>
        /// OnInit override.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnInit(EventArgs e)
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
