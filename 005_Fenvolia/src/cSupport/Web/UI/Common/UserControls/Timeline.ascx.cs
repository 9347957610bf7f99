/*
 * Sets up a timeline panel whose settings (work item id and number, entity type, history flags,
 * full-screen flag, start date and current rep id) are stored in hidden fields. The host page sets
 * them through typed properties, and they are posted back with the form on every request. On each
 * load the control reads the HistoryType flags and shows the placeholder for every history kind
 * whose bit is set. On the first load only, it stores the current rep's identifier, hides the
 * expand link and its separator in full-screen mode, and removes the Categories timeline option
 * when incident categories are turned off in configuration. The getters parse the hidden text, so
 * HistoryType in particular must already hold an integer before Page_Load runs.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.SilverlightControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// Timeline user control.
    /// </summary>
    public class Timeline : UserControl
    {

        #region control declarations
        protected ScriptManagerProxy uxScriptManagerProxy;
        protected DropDownList uxDropDownList_TimelineType;
        protected DropDownList uxDropDownList_TimeSpan;
        protected HtmlGenericControl uxSpan_HistoryBoxes;
        protected PlaceHolder uxPlaceHolder_TimelineAuditHisory;
        protected Label uxLabel_AuditHistory;
        protected Label uxLabel_AuditHistoryBox;
        protected PlaceHolder uxPlaceHolder_TimelineCorrespondenceHisory;
        protected Label uxLabel_CorrespondenceHistory;
        protected Label uxLabel_CorrespondenceHistoryBox;
        protected PlaceHolder uxPlaceHolder_TimelineWorkHisory;
        protected Label uxLabel_WorkHistory;
        protected Label uxLabel_WorkHistoryBox;
        protected PlaceHolder uxPlaceHolder_TimelineCustomerWorkHisory;
        protected Label uxLabel_CustomerWorkHistory;
        protected Label uxLabel_CustomerWorkHistoryBox;
        protected PlaceHolder uxPlaceHolder_TimelineSlaHisory;
        protected Label uxLabel_SlaHistory;
        protected Label uxLabel_SlaHistoryBox;
        protected PlaceHolder uxPlaceHolder_TimelineApprovalHisory;
        protected Label uxLabel_ApprovaltHistory;
        protected Label uxLabel_ApprovalHistoryBox;
        protected LinkButton uxLinkButton_ExpandTime;
        protected Label uxLabel_TimelineSeparator;
        protected LinkButton uxLinkButton_RefreshTimeline;
        protected HtmlGenericControl uxDiv_SilverlightTimeline;
        protected Silverlight uxSilverlight_Timeline;
        /// <summary>
        /// These hidden fields back the public properties below, so the values set by the host page
        /// are posted back with the form and can be read again on later requests.
        /// </summary>
        protected HiddenField uxHiddenField_WorkItemID;
        protected HiddenField uxHiddenField_WorkItemNumber;
        protected HiddenField uxHiddenField_EntityType;
        protected HiddenField uxHiddenField_HistoryType;
        protected HiddenField uxHiddenField_InitialTimelineDate;
        
        /// <summary>
        /// Filled on the first load only, from CurrentRepProxyService; it keeps its value on
        /// postbacks because it travels with the posted form.
        /// </summary>
        protected HiddenField uxHiddenField_CurrentSupportRepresentativeId;
        
        protected HiddenField uxHiddenField_TimelineFullScreen;
        #endregion

        /// <summary>
        /// The value is stored as lowercase "true" or "false"; bool.Parse accepts either case but
        /// throws on an empty field, so this must be set before it is first read.
        /// </summary>
        public bool FullScreen
        {
            get
            {
                return bool.Parse(this.uxHiddenField_TimelineFullScreen.Value);
            }

            set
            {
                this.uxHiddenField_TimelineFullScreen.Value = value.ToString().ToLower();
            }
        }

        /// <summary>
        /// The value is stored as decimal text; int.Parse throws if the field is empty or not
        /// numeric, so the host page must set this before it is read.
        /// </summary>
        public int WorkItemID
        {
            get
            {
                return int.Parse(this.uxHiddenField_WorkItemID.Value);
            }

            set
            {
                this.uxHiddenField_WorkItemID.Value = value.ToString();
            }
        }

        public string WorkItemNumber
        {
            get
            {
                return this.uxHiddenField_WorkItemNumber.Value;
            }

            set
            {
                this.uxHiddenField_WorkItemNumber.Value = value;
            }
        }

        /// <summary>
        /// The value is stored as the enum's integer, so combined flags survive the round trip; for
        /// example, a value with both the audit and work bits set reads back with both, and
        /// Page_Load then shows both placeholders.
        /// </summary>
        public HistoryTypes HistoryType
        {
            get
            {
                return (HistoryTypes)int.Parse(this.uxHiddenField_HistoryType.Value);
            }

            set
            {
                this.uxHiddenField_HistoryType.Value = ((int)value).ToString();
            }
        }

        /// <summary>
        /// Uses the same integer round trip as HistoryType, applied to the supported-entity enum.
        /// </summary>
        public SupportedHistoryEntities EntityType
        {
            get
            {
                return (SupportedHistoryEntities)int.Parse(this.uxHiddenField_EntityType.Value);
            }

            set
            {
                this.uxHiddenField_EntityType.Value = ((int)value).ToString();
            }
        }

        /// <summary>
        /// This property is write-only. The incoming text is parsed with DateTime.Parse under the
        /// current culture and stored in DateFormatter's format; text that cannot be parsed throws
        /// here, not later.
        /// </summary>
        public string InitialDateTime
        {
            set
            {
                this.uxHiddenField_InitialTimelineDate.Value = DateFormatter.FormatDate(DateTime.Parse(value));
            }
        }

        /// <summary>
        /// OnLoad
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Show or hide the history boxes and their corresponding dropdownlist options
            this.uxPlaceHolder_TimelineApprovalHisory.Visible = (((int)this.HistoryType & (int)HistoryTypes.ApprovalHistory) > 0);
            // Each history box is shown only when its bit in HistoryType is set. These assignments
            // run on every request, postbacks included, so a change to HistoryType takes effect on
            // the next load.
            this.uxPlaceHolder_TimelineAuditHisory.Visible = (((int)this.HistoryType & (int)HistoryTypes.AuditHistory) > 0);
            this.uxPlaceHolder_TimelineCorrespondenceHisory.Visible = (((int)this.HistoryType & (int)HistoryTypes.CorrespondenceHistory) > 0);
            this.uxPlaceHolder_TimelineCustomerWorkHisory.Visible = (((int)this.HistoryType & (int)HistoryTypes.CustomerWorkHistory) > 0);
            this.uxPlaceHolder_TimelineWorkHisory.Visible = (((int)this.HistoryType & (int)HistoryTypes.WorkHistory) > 0);
            this.uxPlaceHolder_TimelineSlaHisory.Visible = (((int)this.HistoryType & (int)HistoryTypes.SLAHistory) > 0);
            
            // If the page has been loaded
            if (!IsPostBack)
            {
                // Pass current rep in order to be able to calculate the correct length (weekends)
                this.uxHiddenField_CurrentSupportRepresentativeId.Value = CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
                
                // Update state and hide the expander if necessary
                this.uxLabel_TimelineSeparator.Visible = this.uxLinkButton_ExpandTime.Visible = !this.FullScreen;

                // anything other than incidents the support for Categories should be hidden by default.
                if (!SysConfig.Incident.Categories.Enabled)
                {
                    // get list item
                    ListItem item = uxDropDownList_TimelineType.Items.FindByValue(HistoryTypes.Categories.GetHashCode().ToString());

                    // remove item if found
                    if (item != null)
                    {
                        // The lookup matches the option whose value is the text of
                        // HistoryTypes.Categories.GetHashCode(), which for an int-based enum is
                        // its numeric value. If no option matches, nothing is removed.
                        uxDropDownList_TimelineType.Items.Remove(item);
                    }
                }
                
            }   
        }
    }
}
