/*
 * Backs a dialog that lets a representative overwrite a problem record's fields directly and save
 * them. On the first request it checks permission, loads the problem by the query-string ID, binds
 * the status list and copies the record into the form controls. On each postback it reloads the
 * problem using the ID kept in a hidden field, checks permission again and copies the posted
 * control values back onto it, so the save handlers that run after Page_Load save the edited
 * values. Every request then rebuilds the menu, switches the title between "Problem" and "Known
 * Error" and reloads the history viewer.
 */
#region Using Directives

using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Common.userControls;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.cSupport.Web.UI.ProblemPages.Dialogs;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Exceptions;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

#endregion

namespace Fenvolia.cSupport.Web.UI.ProblemPages.Dialogs
{
    /// <summary>
    /// Code behind for DataOverrideProblem.aspx
    /// </summary>
    public partial class DataOverrideProblem : LicensedPageBase
    {
        /// <summary>
        /// Initial Problem Category that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_CATEGORY = "\r\n- Categorization set <b>To:</b> {0}.";

        /// <summary>
        /// Problem Category update that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_CATEGORY_CHANGE = "\r\n- Categorization changed <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// Impact update that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_IMPACT_CHANGE = "\r\n- Impact changed <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// Urgency update that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_URGENCY_CHANGE = "\r\n- Urgency changed <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// Priority update that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_PRIORITY_CHANGE = "\r\n- Priority changed <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// Status update that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_STATUS_CHANGE = "\r\n- Status changed <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// Description update that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_DESCRIPTION_CHANGE = "\r\n- Description changed <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// Resolution update that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_RESOLUTION_CHANGE = "\r\n- Resolution changed <b>From:</b> {0} <b>To:</b> {1}.";

        /// <summary>
        /// Initial Description that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_DESCRIPTION = "\r\n- Description set <b>To:</b> {0}.";

        /// <summary>
        /// Initial Short Description that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_SHORT_DESCRIPTION = "\r\n- Short Description set <b>To:</b> {0}.";

        /// <summary>
        /// Initial Resolution that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_RESOLUTION = "\r\n- Resolution set <b>To:</b> {0}.";

        /// <summary>
        /// Initial Workaround that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_WORKAROUND = "\r\n- Workaround set <b>To:</b> {0}.";

        /// <summary>
        /// Initial Root Cause that is generated in the History table text field
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_ROOTCAUSE = "\r\n- Root Cause set <b>To:</b> {0}.";

        /// <summary>
        /// History line for an asset that was added to the problem; {0} takes the asset text.
        /// </summary>
        private const string AUDIT_HISTORY_ADD_ASSET = "\r\n- Added to Assets: {0}.";

        /// <summary>
        /// History line for an asset that was removed from the problem; {0} takes the asset text.
        /// </summary>
        private const string AUDIT_HISTORY_REMOVE_ASSET = "\r\n- Removed from Assets: {0}.";

        /// <summary>
        /// Private variable to store the current problem
        /// </summary>
        private Problem _currentProblem;

        /// <summary>
        /// This is used to store the current problem
        /// </summary>
        private Problem CurrentProblem
        {
            // Loads the problem on first access and caches it in _currentProblem for the rest of
            // the request; later reads and writes in Page_Load and the click handlers all share
            // that one instance.
            get
            {
                if (this._currentProblem == null)
                {
                    try
                    {
                        // Starts from an empty load span and switches on only the fields and
                        // timelines this page reads or edits.
                        ProblemLoadSpan spans = new ProblemLoadSpan(false);

                        spans.Number.Load = true;
                        spans.LongDescription.Load = true;
                        spans.Resolution.Load = true;
                        spans.RootCause.Load = true;
                        spans.WorkAround.Load = true;
                        spans.Assets.Name.Load = true;
                        spans.Category.Load = true;
                        spans.Status.Label.Load = true;
                        spans.Status.Type.Load = true;
                        spans.Priority.Load = true;
                        spans.ClosedDate.Load = true;

                        spans.AssigneeTimelineEvents.Load = true;
                        spans.CategoryTimelineEvents.Load = true;
                        spans.PriorityTimelineEvents.Load = true;
                        spans.StatusTimelineEvents.Load = true;

                        // Short description is loaded only when the feature is on, which matches
                        // the guards in Page_Load and LoadFieldValues that read or write it.
                        if (SysConfig.Incident.Features.ShortDescriptionEnabled)
                        {
                            spans.ShortDescription.Load = true;
                        }
                        spans.Impact.Load = true;
                        spans.Urgency.Load = true;

                        // A postback takes its ID from the txtID hidden field written on the first
                        // request, because the query string can't be relied on after a postback;
                        // the postback branch also loads the created, modified and closed fields.
                        if (this.Page.IsPostBack)
                        {
                            spans.CreatedDate.Load = true;
                            spans.ModifiedBy.Load = true;
                            spans.ModifiedDate.Load = true;
                            spans.ClosedBy.Load = true;
                            spans.ClosedDate.Load = true;

                            // GetIntFieldValue turns a missing or unparsable ID into 0, and 0 is
                            // passed on to ProblemService.Get as it is.
                            this._currentProblem = ProblemService.Get(GetIntFieldValue(this.txtID.Value), spans);
                        }
                        else
                        {
                            // On the first request the ID comes from the query string, and the
                            // loaded identifier is written into both hidden fields so that later
                            // postbacks can find the record again.
                            this._currentProblem = ProblemService.Get(this.GetIntFieldValue(this.Request.QueryString["ID"].ToString()), spans);
                            this.txtID.Value = this._currentProblem.Identifier.ToString();
                            uxHiddenField_Identifier.Value = this._currentProblem.Identifier.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The wrapped exception records whether this was a postback and the raw ID
                        // it came from, so the published error shows which source was used.
                        FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Incident", ex);
                        fenvoliaEx.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());

                        if (this.Page.IsPostBack)
                        {
                            fenvoliaEx.AdditionalInformation.Add("Problem Identifier", this.txtID.Value);
                        }
                        else
                        {
                            fenvoliaEx.AdditionalInformation.Add("Problem Identifier", Request.QueryString["ID"]);
                        }
                        ExceptionManager.Publish(fenvoliaEx);

                        // Passing true ends the request after the redirect, so no caller goes on
                        // to use the null problem.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                return this._currentProblem;
            }
            set
            {
                // Assigning a problem also copies its identifier into both hidden fields, so the
                // next postback reloads the same record; assigning null leaves the fields
                // unchanged.
                this._currentProblem = value;
                if (this._currentProblem != null)
                {
                    this.txtID.Value = this._currentProblem.Identifier.ToString();
                    uxHiddenField_Identifier.Value = this._currentProblem.Identifier.ToString();
                }
            }
        }
    
        /// <summary>
        /// This methods converts Sting values to integers.  If the values
        /// cannot be converted to integers it will be set to zero
        /// </summary>
        /// <param name="txtIntField">String value for conversion</param>
        /// <returns>An integer</returns>
        private int GetIntFieldValue(string txtIntField)
        {
            int intField = 0;
            
            // TryParse gives 0 for null, empty, non-numeric or out-of-range text, for example "42"
            // gives 42 and "abc" or "3000000000" gives 0.
            if (int.TryParse(txtIntField, out intField))
            {
                return intField;
            }
            return 0;
        }
        /// <summary>
        /// Event handler for the page laad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Check permission
            if (!IsPostBack)
            {
                // Both checks use DenyPermission, which redirects and ends the request, so none of
                // the loading below runs for a denied rep.
                if (!CurrentRepProxyService.AllowDataOverride)
                {
                    this.DenyPermission();
                }

                // Reading CurrentProblem here is what first loads the record on the first request.
                if (!this.HasProblemViewPermisson(CurrentProblem.Identifier))
                {
                    this.DenyPermission();
                }

                // The status list has to be bound before LoadFieldValues, because that method
                // selects the problem's status and then reads the selected item's text.
                ProblemStatusLoadSpan spans = new ProblemStatusLoadSpan(true);
                this.ddlStatus.DataSource = ProblemStatusCollectionService.Get(spans);
                this.ddlStatus.DataBind();
                // Gives the urgency/impact/priority control the loaded problem before
                // LoadFieldValues sets its three values.
                this.uxUIP_Select.HandleLoad(this.CurrentProblem);

                this.LoadFieldValues();

                if (SysConfig.Asset.Enabled)
                {
                    // Tab index 1 is the one shown or hidden by the asset setting, and the asset
                    // viewer is bound only when that tab is shown.
                    this.uxRadTabStripTop.Tabs[1].Visible = true;
                    this.uxAssetViewer.AssetContainer = this.CurrentProblem;
                }
                else
                {
                    this.uxRadTabStripTop.Tabs[1].Visible = false;
                }

                // The category selector is shown only when categories are enabled, and it is given
                // the current category and the problem's identifier.
                this.uxCategorySelect.Visible = SysConfig.Incident.Categories.Enabled;
                if (SysConfig.Incident.Categories.Enabled)
                {
                    this.uxCategorySelect.CategoryID = this.CurrentProblem.Category.Identifier;
                    this.uxCategorySelect.SourceEntityID = this.CurrentProblem.Identifier;
                }
            }
            else //if postback
            { 
                // Permission is checked again on every postback, so a posted form can't skip the
                // checks done on the first request.
                if (!CurrentRepProxyService.AllowDataOverride || !this.HasProblemViewPermisson(CurrentProblem.Identifier))
                {
                    this.DenyPermission();
                }

                //Call the asset control to update asset
                this.CurrentProblem.Assets = this.uxAssetViewer.CurrentAssets;

                //Priority Select load.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    // A new Category built from the selected ID replaces the loaded one; only the
                    // identifier is known at this point.
                    this.CurrentProblem.Category = new Fenvolia.cSupport.Entities.Category(this.uxCategorySelect.CategoryID);
                }
                // Priority is always taken from the control, while impact and urgency are copied
                // only when mapping is enabled, so with mapping off the loaded values are kept.
                this.CurrentProblem.Priority = uxUIP_Select.PriorityValue;
                if (SysConfig.Incident.Features.MappingEnabled)
                {
                    this.CurrentProblem.Impact = uxUIP_Select.ImpactValue;
                    this.CurrentProblem.Urgency = uxUIP_Select.UrgencyValue;
                }

                // These copies run in Page_Load, before the click handlers, so btnSubmit_Click
                // saves what the user posted rather than the stored values.
                this.CurrentProblem.Status = this.ddlStatus.SelectedProblemStatus;
                this.CurrentProblem.LongDescription = this.radIssueDescription.Html;
                this.CurrentProblem.WorkAround = this.radWorkAround.Html;
                this.CurrentProblem.RootCause = this.radRootCause.Html;
                this.CurrentProblem.Resolution = this.radIssueResolution.Html;
                if (SysConfig.Incident.Features.ShortDescriptionEnabled)
                {
                    this.CurrentProblem.ShortDescription = this.uxTextBox_ShortDescription.Text;
                }
                
                // Rebinds the category selector to the category just posted, so the control shows
                // the edited value after the postback.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    this.uxCategorySelect.CategoryID = this.CurrentProblem.Category.Identifier;
                    this.uxCategorySelect.SourceEntityID = this.CurrentProblem.Identifier;
                }
            }

            // The menu is built after the posted values are copied, so its "Known Error" or
            // "Problem" link matches the edited workaround and resolution.
            this.initMenu();

            // A problem counts as a Known Error when its workaround or its resolution has any
            // non-whitespace text; on a postback this uses the edited text, so the title follows
            // the user's edits.
            if (this.CurrentProblem.WorkAround.Trim().Length > 0 ||
                this.CurrentProblem.Resolution.Trim().Length > 0)
            {
                this.Page.Title = this.Page.Title.Replace("Problem", "Known Error");
                this.txtHead.InnerText = this.txtHead.InnerText.Replace("Problem", "Known Error");
            }
            else
            {
                this.Page.Title = this.Page.Title.Replace("Known Error", "Problem");
                this.txtHead.InnerText = this.txtHead.InnerText.Replace("Known Error", "Problem");
            }

            // The entity type is set before RefreshHistory, which sets only the history type and
            // number before loading.
            this.uxHistoryViewer.EntityType = SupportedHistoryEntities.Problem;
            this.RefreshHistory();
        }


        #region Form Field Loading methods

        /// <summary>
        /// This method loads the fields from the database object
        /// </summary>
        private void LoadFieldValues()
        {
            // Copies the stored record into the controls and runs only on the first request;
            // postbacks keep the posted control values instead.
            this.txtTicketNumber.Text    = this.CurrentProblem.Number;
            this.radIssueDescription.Html = this.CurrentProblem.LongDescription;
            this.radWorkAround.Html = this.CurrentProblem.WorkAround;
            this.radRootCause.Html = this.CurrentProblem.RootCause;
            this.radIssueResolution.Html = this.CurrentProblem.Resolution;
            this.ddlStatus.SelectedProblemStatus = this.CurrentProblem.Status;

            this.uxDiv_ShortDescription.Visible = SysConfig.Incident.Features.ShortDescriptionEnabled;
            if (SysConfig.Incident.Features.ShortDescriptionEnabled)
            {
                this.uxTextBox_ShortDescription.Text = this.CurrentProblem.ShortDescription;
            }
			
			//Setting the Urg, Imp, Pri 
			this.uxUIP_Select.ImpactValue = this.CurrentProblem.Impact;
			// The impact, urgency and priority values are set for the selector whether or not
			// mapping is enabled.
			this.uxUIP_Select.UrgencyValue = this.CurrentProblem.Urgency;
			this.uxUIP_Select.PriorityValue = this.CurrentProblem.Priority;
			
            // Must run after the status is selected above, so the hidden field holds the loaded
            // status text.
            SetPreviousStatusValue();
        }

        /// <summary>
        /// This method set the previous status value.
        /// </summary>
        private void SetPreviousStatusValue()
        {
            // Keeps the label of the selected status in a hidden field, so the page can compare a
            // new selection with the last loaded or saved status.
            this.txtPreStatus.Value = ddlStatus.SelectedItem.Text;
        }
        #endregion


        private void initMenu()
        {
            // Clearing first keeps the items from piling up, since this runs on every request.
            this.uxRadMenu.Items.Clear();

            // Both save items call the same client function and differ only in the close flag they
            // pass.
            this.uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Save", "javascript:doSave(false);", true));
            this.uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Save and Close", "javascript:doSave(true);", true));

            // Same Known Error test as the title, so the menu label and the page title always
            // agree.
            if (this.CurrentProblem.WorkAround.Trim().Length > 0 ||
                this.CurrentProblem.Resolution.Trim().Length > 0)
            {
                this.uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Go To Known Error", "javascript:ReturnToProblem();", true));
            }
            else
            {
                this.uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Go To Problem", "javascript:ReturnToProblem();", true));
            }

            this.uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", true));
        }
        
		/// <summary>
		/// Stamps the modified date and the rep, then saves; the problem already holds the posted
		/// values copied in Page_Load.
		/// </summary>
		protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Uses the server's local time.
            this.CurrentProblem.ModifiedDate = DateTime.Now;
            // Builds a new rep from the current rep's identifier and records it as the modifier.
            this.CurrentProblem.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			
            // The save reason passed with the problem follows the same Known Error test as the
            // title.
            if (this.CurrentProblem.WorkAround.Trim().Length > 0 ||
                this.CurrentProblem.Resolution.Trim().Length > 0)
            {
                ProblemService.Save(this.CurrentProblem, "Known Error Data Override");
            }
            else
            {
                ProblemService.Save(this.CurrentProblem, "Problem Data Override");
            }

            // bool.Parse accepts only "True" or "False" in any case, so any other value in the
            // hidden field throws a FormatException.
            if (bool.Parse(this.txtSaveAndClose.Value))
            {
                // Save and Close registers a startup script that closes the dialog window after
                // the response loads.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "<script type=\"text/javascript\" language=\"JavaScript\">self.close();</script>");
            }
            else
            {
                // When the dialog stays open, the saved status becomes the new previous status and
                // the asset viewer is rebound to the saved problem.
                this.SetPreviousStatusValue();
                this.uxAssetViewer.AssetContainer = this.CurrentProblem;
            }
        }

        /// <summary>
        /// A status change saves exactly as the Save button does.
        /// </summary>
        protected void uxButton_StatusChange_Click(object sender, EventArgs e)
        {
            this.btnSubmit_Click(sender, e);
        }

        /// <summary>
        /// This method check the permission for the view problem
        /// </summary>
        /// <param name="problemIdentifier"></param>
        /// <returns></returns>
        private bool HasProblemViewPermisson(int problemIdentifier)
        {
            // Any one of five role grants is enough; for example, a rep with only the My Assigned
            // role passes only when the problem's assignee equals that rep. The location test
            // requires both locations to be set, so two unset locations never count as a match.
            if (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_View_All) ||
                (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_View_My_Assigned) &&
                this.CurrentProblem.Assignee == CurrentRepProxyService.SupportRepresentative) ||
                (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_View_My_Authored) &&
                this.CurrentProblem.Author == CurrentRepProxyService.SupportRepresentative) ||
                (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_View_My_Groups) &&
                CurrentRepProxyService.SupportRepresentative.Groups.Contains(this.CurrentProblem.Group)) ||
                (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_View_My_Location) &&
                !this.CurrentProblem.Assignee.Location.IsNew &&
                !CurrentRepProxyService.SupportRepresentative.Location.IsNew &&
                this.CurrentProblem.Assignee.Location == CurrentRepProxyService.SupportRepresentative.Location
                ))
            {
                return true;
            }
                return false;

        }
        /// <summary>
        /// There method re-direct the page to the Permission denied page.
        /// </summary>
        private void DenyPermission()
        {
            // Passing true ends the request, so the page code after a denial does not run.
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Returns 0 for any parse failure, whether the text is null, non-numeric or overflowing;
        /// for example "12a" gives 0.
        /// </summary>
        private int ConvertToInt32(string stringValue)
        {
            try
            {
                return Int32.Parse(stringValue);
            }
            catch
            {
                return 0;
            }
        }

        protected void RefreshHistory()
        {
            // Shows the representative work history for this problem, found by its number.
            this.uxHistoryViewer.HistoryType = HistoryTypes.RepWorkHistory;
            this.uxHistoryViewer.EntityNumber = this.CurrentProblem.Number;
            this.uxHistoryViewer.LoadHistory();
        }

        /// <summary>
        /// Updates the history based on the correct type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RefreshHistory(object sender, EventArgs e)
        {
            this.RefreshHistory();
        }
    }
}
