/*
 * Shows a record's lifecycle dates (opened, modified, closed, expired, next escalation, generated,
 * scheduled open) as one main date plus a tooltip of detail rows. The caller sets the properties
 * and then calls RefreshFields, which writes all of the labels. DateTime.MinValue marks a date as
 * unset: RefreshFields hides that date's row and compares it as the earliest possible value when
 * picking the main date. Page_Load only sizes the tooltip, so the labels stay unset until
 * RefreshFields runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;

namespace Fenvolia.Common.userControls
{
    public partial class DateInfo : System.Web.UI.UserControl
    {
        /// <summary>
        /// Only Incident changes behaviour in RefreshFields: it adds a separate opened line, column
        /// widths from configuration, and the next-escalation row.
        /// </summary>
        public enum DateInfoSource
        {
            Incident,
            Problem,
            Change,
            ServiceContract
        }

        /// <summary>
        /// MinValue stands for "no date"; RefreshFields hides the matching row and uses the value
        /// in the main-date comparisons.
        /// </summary>
        private DateTime _dateOpened = DateTime.MinValue;
        public DateTime DateOpened
        {
            get { return _dateOpened; }
            set { _dateOpened = value; }
        }

        private DateTime _dateModified = DateTime.MinValue;
        public DateTime DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }

        private DateTime _dateClosed = DateTime.MinValue;
        public DateTime DateClosed
        {
            get { return _dateClosed; }
            set { _dateClosed = value; }
        }

        private DateTime _dateExpired = DateTime.MinValue;
        public DateTime DateExpired
        {
            get { return _dateExpired; }
            set { _dateExpired = value; }
        }

        private DateTime _dateNextEscalation = DateTime.MinValue;
        public DateTime DateNextEscalation
        {
            get { return _dateNextEscalation; }
            set { _dateNextEscalation = value; }
        }

        /// <summary>
        /// A null name still formats, because string.Format turns null into an empty string, giving
        /// text such as "date by ".
        /// </summary>
        private string _openedBy = null;
        public string OpenedBy
        {
            get { return _openedBy; }
            set { _openedBy = value; }
        }

        private string _modifiedBy = null;
        public string ModifiedBy
        {
            get { return _modifiedBy; }
            set { _modifiedBy = value; }
        }

        private string _closedBy = null;
        public string ClosedBy
        {
            get { return _closedBy; }
            set { _closedBy = value; }
        }

        private string _nextEscalationEvent = null;
        public string NextEscalationEvent
        {
            get { return _nextEscalationEvent; }
            set { _nextEscalationEvent = value; }
        }

        private DateInfoSource _source;
        public DateInfoSource Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// When not empty, it is added to the opened text as "{OpenedVerb} {OpenedVia}" after the
        /// "by" part.
        /// </summary>
        private string _openedVia = string.Empty;
        public string OpenedVia
        {
            get { return _openedVia; }
            set { _openedVia = value; }
        }

        private string _openedVerb = "via";

        public string OpenedVerb
        {
            get { return _openedVerb; }
            set { _openedVerb = value; }
        }

        /// <summary>
        /// Read only when GenerationAuthor is not empty; the opened rows then show this date in
        /// place of DateOpened.
        /// </summary>
        private DateTime _dateGenerated = DateTime.MinValue;
        public DateTime DateGenerated
        {
            get { return _dateGenerated; }
            set { _dateGenerated = value; }
        }
        private string _generationAuthor = string.Empty;
        public string GenerationAuthor
        {
            get { return _generationAuthor; }
            set { _generationAuthor = value; }
        }

        /// <summary>
        /// Fills the scheduled-open row, which shows only when this date is set.
        /// </summary>
        private DateTime _dateConversion = DateTime.MinValue;
        public DateTime DateConversion
        {
            get { return _dateConversion; }
            set { _dateConversion = value; }
        }
        
        #region Event Handlers

        /// <summary>
        /// Fields are not rendered here; RefreshFields must be called after the properties are
        /// assigned.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Customize the tooltip size.
            if (Request.Browser.Type == "IE6")
                uxRadToolTip_MoreInfo.Width = Unit.Pixel(400);
        }
 
        #endregion

        // Render the fields on the HTML document.
        public void RefreshFields()
        {
            // This text is replaced entirely in the generated case below, so OpenedVia is never
            // appended to generated records.
            uxLabel_MoreDateInfo_Opened.Text = string.Format("{0} by {1}", Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateOpened), this.OpenedBy);
            // Changes for Service Contract generation
            if (!string.IsNullOrEmpty(GenerationAuthor))
            {
                // GenerationAuthor takes precedence, so a record with both an author and OpenedVia
                // shows only the schedule text.
                uxLabel_MoreDateInfo_OpenedLabel.Text = "Generated:";
                uxLabel_MoreDateInfo_Opened.Text = string.Format("{0} by {1} from Schedule", Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateGenerated), this.GenerationAuthor);
            }
            else if(!string.IsNullOrEmpty(OpenedVia))
                uxLabel_MoreDateInfo_Opened.Text = string.Format("{0} {1} {2}", uxLabel_MoreDateInfo_Opened.Text, OpenedVerb, OpenedVia);
            
            // These rows are formatted even when their dates are MinValue; the visibility settings
            // at the end hide them.
            uxLabel_MoreDateInfo_Modified.Text = string.Format("{0} by {1}", Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateModified), this.ModifiedBy);
            uxLabel_MoreDateInfo_Closed.Text = string.Format("{0} by {1}", Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateClosed), this.ClosedBy);
            uxLabel_MoreDateInfo_Expired.Text = string.Format("{0}", Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateExpired));
            uxLabel_MoreDateInfo_ScheduledOpen.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateConversion);

            // Determine the date to be displayed on the main page.
            if (this.DateExpired != DateTime.MinValue)
            {
                // A set expiry date wins over every other date.
                uxLabel_DateTypeLabel.Text = "Expired:";
                uxLabel_DateTimeLabel.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateExpired);
            }
            else if (this.DateOpened > this.DateModified)
            {
                // Opened wins only when strictly later than Modified, for example when Modified is
                // unset (MinValue) and Opened is set.
                uxLabel_DateTypeLabel.Text = "Opened:";
                uxLabel_DateTimeLabel.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateOpened);
            }
            else if (this.DateClosed >= this.DateModified)
            {
                // Ties go to Closed; if Closed, Modified and Opened are all MinValue, this branch
                // is taken because MinValue >= MinValue.
                uxLabel_DateTypeLabel.Text = "Closed:";
                uxLabel_DateTimeLabel.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateClosed);
            }
            else
            {
                // For example, Opened 1st, Modified 3rd and Closed unset gives "Modified:" with
                // the 3rd.
                uxLabel_DateTypeLabel.Text = "Modified:";
                uxLabel_DateTimeLabel.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateModified);
            }

            // Handle Opened-By Information for the main date.
            if (Source == DateInfoSource.Incident)
            {
                // Widens both label columns to 75px so the static opened line and the main date
                // line up.
                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Followup.Enabled)
                {
                    uxLabel_StaticOpenedLabel.Style[HtmlTextWriterStyle.Width] = "75px";
                    uxLabel_DateTypeLabel.Style[HtmlTextWriterStyle.Width] = "75px";
                }

                // Once an incident has been modified, the opened date moves out of the tooltip and
                // into this always-visible line, and the tooltip's Opened row is hidden.
                if (this.DateModified != DateTime.MinValue)
                {
                    uxPlaceHolder_StaticOpenedDate.Visible = true;
                    uxLabel_StaticOpened.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateOpened);
                    uxLabel_StaticOpenedBy.Text = string.Format("by {0}", this.OpenedBy);

                    // Changes for Service Contract generation
                    if (!string.IsNullOrEmpty(GenerationAuthor))
                    {
                        uxLabel_StaticOpenedLabel.Text = "Generated:";
                        uxLabel_StaticOpened.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateGenerated);
                        uxLabel_StaticOpenedBy.Text = string.Format("by {0} from Schedule", this.OpenedBy);
                    }
                    else if(!string.IsNullOrEmpty(OpenedVia))
                        uxLabel_StaticOpenedBy.Text = string.Format("{0} {1} {2}", uxLabel_StaticOpenedBy.Text, OpenedVerb, OpenedVia);
                    

                    // Adds top padding so the main date sits below the static opened line.
                    uxLabel_DateTypeLabel.Style[HtmlTextWriterStyle.PaddingTop] = "5px";
                    uxDiv_DateInfo.Style[HtmlTextWriterStyle.PaddingTop] = "5px";

                }
            }

            // Handle Next Escalation.
            if (string.IsNullOrEmpty(this.NextEscalationEvent))
                uxLabel_MoreDateInfo_NextEscalation.Text = "None";
            else
                uxLabel_MoreDateInfo_NextEscalation.Text = string.Format("{0} - {1}", Fenvolia.cSupport.Web.DateFormatter.FormatDate(this.DateNextEscalation), this.NextEscalationEvent);

            // Set whether labels are visible.
            uxPlaceHolder_OpenDate.Visible = this.DateOpened != DateTime.MinValue && (Source != DateInfoSource.Incident || this.DateModified == DateTime.MinValue);
            // Each row shows only when its date is set; the Opened row above is also hidden for
            // incidents with a modified date, because the static line already shows it.
            uxPlaceHolder_ModifiedDate.Visible = this.DateModified != DateTime.MinValue;
            uxPlaceHolder_ClosedDate.Visible = this.DateClosed != DateTime.MinValue;
            uxPlaceHolder_ExpiredDate.Visible = this.DateExpired != DateTime.MinValue;
            // Shown for every incident, even with no escalation event, in which case it reads
            // "None".
            uxPlaceHolder_NextEscalation.Visible = (Source == DateInfoSource.Incident);
            uxPlaceHolder_ScheduledOpenDate.Visible = this.DateConversion != DateTime.MinValue;
        }
    }
}
