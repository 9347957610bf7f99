/*
 * Builds a dialog page that shows the history of one record, with a check-box list that chooses
 * which kinds of history appear. On the first request, the query string sets the record number,
 * which history kinds may be offered, and which are pre-checked. The allowed set is kept in a
 * hidden field so later postbacks can hide the same items again. Each load picks the entity type
 * from the query string, ORs the checked item values into one HistoryTypes flag set, and hands
 * that to the HistoryViewer control. Changing the check boxes posts back and reloads the history.
 */
using System;
using System.Web.UI;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Web;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public class ExpandHistory : LicensedPageBase 
    {
        protected System.Web.UI.WebControls.PlaceHolder idShowCustHistory;
        protected HistoryViewer uxHistoryViewer;
        protected System.Web.UI.WebControls.CheckBoxList uxHistoryOptionsChkList;
        /// <summary>
        /// Carries the record number across postbacks, because the query string is only read on the
        /// first request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtTicketNumber;
        /// <summary>
        /// Holds the allowed-options bit mask from the first request so each postback can hide the
        /// same check-box items.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden intHistoryOptions;
        protected System.Web.UI.HtmlControls.HtmlForm frmExpandHistory;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnClose;

        private string _incidentNumber = string.Empty;
        /// <summary>
        /// Resolves the number lazily: on postback it comes from the hidden field, otherwise from
        /// the "Number" query key. The result is written back to the hidden field so the next
        /// postback can find it. While the value stays empty, every get repeats this lookup.
        /// </summary>
        private string IncidentNumber { 
            get 
            { 
                if ( _incidentNumber == string.Empty) 
                {
                    if (IsPostBack) 
                    {
                        this._incidentNumber = this.txtTicketNumber.Value;
                    } 
                    else if (Request.QueryString["Number"] != null) 
                    {
                        this._incidentNumber = Request.QueryString["Number"];                         
                    }
                    this.txtTicketNumber.Value = this._incidentNumber;
                }
                else {
                    return this._incidentNumber;
                }
                    
                return this._incidentNumber;
            } 
            set 
            { 
                this._incidentNumber = value;
                // Keeps the hidden field in step so a set value survives the next postback.
                this.txtTicketNumber.Value = this._incidentNumber;
            } 
        } 


        private void Page_Load(object sender, System.EventArgs e)
        {
            int intHistoryViewOpts = 0;
            int intHistoryViewSelections = 0;

            if (!this.Page.IsPostBack) {

                // Items 0 to 5 must be in this order, because the unpack methods and
                // GetHistoryTypeSelection address items by these indexes and read these values as
                // flag bits.
                this.uxHistoryOptionsChkList.Items[0].Value = Convert.ToInt32( HistoryTypes.CorrespondenceHistory).ToString();
                this.uxHistoryOptionsChkList.Items[1].Value = Convert.ToInt32(HistoryTypes.CustomerWorkHistory).ToString(); 
                this.uxHistoryOptionsChkList.Items[2].Value = Convert.ToInt32(HistoryTypes.RepWorkHistory).ToString(); 
                this.uxHistoryOptionsChkList.Items[3].Value = Convert.ToInt32(HistoryTypes.AuditHistory).ToString();
                this.uxHistoryOptionsChkList.Items[4].Value = Convert.ToInt32(HistoryTypes.ApprovalHistory).ToString();
                this.uxHistoryOptionsChkList.Items[5].Value = Convert.ToInt32(HistoryTypes.SLAHistory).ToString();

                if (Request.QueryString["HistoryOptions"] != null) {
                    intHistoryViewOpts = 0;
                    // TryParse leaves the value at 0 when the text is not a number, so a malformed
                    // value hides every option that UnpackHistoryViewOptions checks.
                    int.TryParse(Request.QueryString["HistoryOptions"], out intHistoryViewOpts);
                    UnpackHistoryViewOptions(intHistoryViewOpts);
                    // Saved so the postback branch below can hide the same items again.
                    this.intHistoryOptions.Value = intHistoryViewOpts.ToString();
                }

                if (Request.QueryString["HistoryType"] != null)
                {
                    intHistoryViewSelections = 0;
                    int.TryParse(Request.QueryString["HistoryType"], out intHistoryViewSelections);
                    // Runs only on the first request; after that the check boxes keep their own
                    // checked state.
                    UnpackHistoryViewSelections(intHistoryViewSelections);
                } 

            }
            else {
                intHistoryViewOpts = 0;
                if (this.intHistoryOptions != null) {
                    // Re-applies the hiding on each postback from the value saved on the first
                    // request.
                    int.TryParse(this.intHistoryOptions.Value, out intHistoryViewOpts);
                    UnpackHistoryViewOptions(intHistoryViewOpts);
                }
            }

            // The first "For..." key present wins, tested in this order. If none is present, the
            // record is treated as an Incident.
            if (Request.QueryString["ForProblem"] != null) {
                this.uxHistoryViewer.EntityType = SupportedHistoryEntities.Problem;
            }
            else if (Request.QueryString["ForChange"] != null) {
                this.uxHistoryViewer.EntityType = SupportedHistoryEntities.Change;
            }
            else if (Request.QueryString["ForPurchase"] != null) {
                this.uxHistoryViewer.EntityType = SupportedHistoryEntities.Purchase;
            }
            else if (Request.QueryString["ForServiceContract"] != null) {
                this.uxHistoryViewer.EntityType = SupportedHistoryEntities.ServiceContract;
            }
            else if (Request.QueryString["ForConfigurationItem"] != null)
            {
                this.uxHistoryViewer.EntityType = SupportedHistoryEntities.ConfigurationItem;
            }
            else {
                this.uxHistoryViewer.EntityType = SupportedHistoryEntities.Incident;   
            }

                this.uxHistoryViewer.EntityNumber = this.IncidentNumber;
                this.uxHistoryViewer.HistoryType = this.GetHistoryTypeSelection();
                this.uxHistoryViewer.LoadHistory();
            
        }

        #region Event Handlers


        /// <summary>
        /// ORs the numeric values of all checked items into one flag set. For example, with items 0
        /// and 2 checked, the result is CorrespondenceHistory | RepWorkHistory. With nothing
        /// checked, the result is 0 cast to HistoryTypes.
        /// </summary>
        private HistoryTypes GetHistoryTypeSelection() {
            int intHistType = 0; 
            foreach (ListItem item in this.uxHistoryOptionsChkList.Items) {

                if (item.Selected) {
                    // Relies on the item values assigned on the first request, which are integer
                    // flag values of HistoryTypes.
                    intHistType = intHistType | System.Convert.ToInt32(item.Value);
                }
            }

            return (HistoryTypes)intHistType;
        }

        protected void uxHistoryOptionsChkList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised on postback after Page_Load, so the check boxes already hold the user's new
            // selection.
            this.RefreshHistory();
        }

        #endregion

        #region Page Methods

        /// <summary>
        /// Reloads the viewer from the current check-box state and record number. It leaves
        /// EntityType as Page_Load set it.
        /// </summary>
        protected void RefreshHistory() {
            this.uxHistoryViewer.HistoryType = this.GetHistoryTypeSelection();
            this.uxHistoryViewer.EntityNumber = this.IncidentNumber;
            this.uxHistoryViewer.LoadHistory();
        }


        /// <summary>
        /// For each flag it tests, a bit that is clear in options hides the matching item with an
        /// inline display:none style. The item stays in the list and can still be posted if
        /// checked.
        /// </summary>
        protected void UnpackHistoryViewOptions(int options) {
            
            // For example, if options contains only SLAHistory, this test fails for
            // CorrespondenceHistory, so item 0 is hidden while item 5 stays visible.
            if ((options & Convert.ToInt32(HistoryTypes.CorrespondenceHistory)) != Convert.ToInt32(HistoryTypes.CorrespondenceHistory))
            {
                this.uxHistoryOptionsChkList.Items[0].Attributes.Add("style", "display:none");
            }
            if ((options & Convert.ToInt32(HistoryTypes.CustomerWorkHistory)) != Convert.ToInt32(HistoryTypes.CustomerWorkHistory))
            {
                this.uxHistoryOptionsChkList.Items[1].Attributes.Add("style", "display:none");
            }
            if ((options & Convert.ToInt32(HistoryTypes.RepWorkHistory)) != Convert.ToInt32(HistoryTypes.RepWorkHistory))
            {
                this.uxHistoryOptionsChkList.Items[2].Attributes.Add("style", "display:none");
            }

            if ((options & Convert.ToInt32(HistoryTypes.ApprovalHistory)) != Convert.ToInt32(HistoryTypes.ApprovalHistory))
            {
                this.uxHistoryOptionsChkList.Items[4].Attributes.Add("style", "display:none");
             }
            if ((options & Convert.ToInt32(HistoryTypes.SLAHistory)) != Convert.ToInt32(HistoryTypes.SLAHistory))
            {
                this.uxHistoryOptionsChkList.Items[5].Attributes.Add("style", "display:none");
            }
        }

        /// <summary>
        /// Checks each item whose flag bit is set in options and leaves the others unchanged. For
        /// example, CustomerWorkHistory | AuditHistory checks items 1 and 3. An options value of 0
        /// checks nothing.
        /// </summary>
        protected void UnpackHistoryViewSelections(int options)
        {

            if ((options & Convert.ToInt32(HistoryTypes.CorrespondenceHistory)) == Convert.ToInt32(HistoryTypes.CorrespondenceHistory))
            {
                this.uxHistoryOptionsChkList.Items[0].Selected = true;
            }
            if ((options & Convert.ToInt32(HistoryTypes.CustomerWorkHistory)) == Convert.ToInt32(HistoryTypes.CustomerWorkHistory))
            {
                this.uxHistoryOptionsChkList.Items[1].Selected = true;
            }
            if ((options & Convert.ToInt32(HistoryTypes.RepWorkHistory)) == Convert.ToInt32(HistoryTypes.RepWorkHistory))
            {
                this.uxHistoryOptionsChkList.Items[2].Selected = true;
            }
            if ((options & Convert.ToInt32(HistoryTypes.AuditHistory)) == Convert.ToInt32(HistoryTypes.AuditHistory))
            {
                this.uxHistoryOptionsChkList.Items[3].Selected = true;
            }

            if ((options & Convert.ToInt32(HistoryTypes.ApprovalHistory)) == Convert.ToInt32(HistoryTypes.ApprovalHistory))
            {
                this.uxHistoryOptionsChkList.Items[4].Selected = true;
            }

            if ((options & Convert.ToInt32(HistoryTypes.SLAHistory)) == Convert.ToInt32(HistoryTypes.SLAHistory))
            {
                this.uxHistoryOptionsChkList.Items[5].Selected = true;
            }

        }


        #endregion

    }
}
