using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Specialized;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.Desktop.UserControls.Configuration.IncidentManagement
{
    public partial class CategoryDetail : System.Web.UI.UserControl
    {
        /// <summary>
        /// Compared through ToString, so txtEditMode must hold exactly "Add" for add mode.
        /// </summary>
        private enum DetailsMode { Edit, Add }

        #region Private Members
        /// <summary>
        /// Holds the session state key for this instance of the control.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        /// <summary>
        /// Holds the Category currently being looked at by the user.
        /// </summary>
        private Fenvolia.cSupport.Entities.Category _category;

        /// <summary>
        /// Holds available skill Levels for Rep in this Category.
        /// </summary>
        private static List<Skill> _skillLevels;

        /// <summary>
        /// Holds the saved data items of this control.
        /// </summary>
        private ListDictionary _sessionItems;
        #endregion

        #region Public Members
        /// <summary>
        /// Gets an (myriad-of) available skill levels for Support Reps.
        /// </summary>
        public static List<Skill> SkillLevels
        {
            get
            {
                // The list is static, so every instance of the control and every request share it.
                // It always holds levels 1 to 4.
                if (_skillLevels == null)
                {
                    Skill skill = null;
                    _skillLevels = new List<Skill>();
                    skill = new Skill();
                    skill.Level = 1;
                    _skillLevels.Add(skill);
                    skill = new Skill();
                    skill.Level = 2;
                    _skillLevels.Add(skill);
                    skill = new Skill();
                    skill.Level = 3;
                    _skillLevels.Add(skill);
                    skill = new Skill();
                    skill.Level = 4;
                    _skillLevels.Add(skill);
                }
                return _skillLevels;
            }
        }

        /// <summary>
        /// Gets or Sets the current Category.
        /// </summary>
        private Fenvolia.cSupport.Entities.Category CurrentCategory
        {
            get
            {
                if (_category == null)
                {
                    // The database is read only on the first request. Every postback works on the
                    // copy kept in session, so edits made across postbacks build up on that one
                    // object until OK saves it.
                    if (!Page.IsPostBack && txtCategoryID.Value != string.Empty)
                    {
                        CategoryLoadSpan load_span = new CategoryLoadSpan(true);
                        load_span.Parent.Load = true;
                        load_span.Parent.AvailableToCustomers.Load = true;
                        load_span.SlaID.Load = true;
                        load_span.ServiceLevelAgreement.Load = true;
                        //Load span for ServiceLevelAgreement
                        load_span.ServiceLevelAgreement.Name.Load = true;
                        load_span.OtherCustomersToNotify.EmailAddress.Load = true;
                        load_span.OtherCustomersToNotify.Company.Name.Load = true;
                        load_span.OtherCustomersToNotify.DisplayName.Load = true;
                        load_span.Skills.Level.Load = true;
                        load_span.Skills.LevelLabel.Load = true;
                        load_span.Skills.RepDisplayName.Load = true;
                        load_span.Skills.RepId.Load = true;
                        load_span.Skills.SupportRepresentative.Load = true;
                        load_span.GroupsWithAccess.Load = true;
                        load_span.GroupsWithAccess.Name.Load = true;
                        load_span.GroupsWithAccess.GroupType.Load = true;
                        load_span.ApprovalCycle.Load = true;
                        load_span.AssociatedCorrespondenceTemplates.Load = true;
                        _category = CategoryService.Get(int.Parse(this.txtCategoryID.Value), load_span);
                        // Kept in session so later postbacks reuse this object instead of
                        // reloading it.
                        this.SessionItems["CurrentCategory"] = _category;
                    }
                    else if (SessionItems["CurrentCategory"] is Fenvolia.cSupport.Entities.Category)
                    {
                        _category = SessionItems["CurrentCategory"] as Fenvolia.cSupport.Entities.Category;
                    }
                    else
                    {
                        // Reached on a postback once the session copy is gone, e.g. after the
                        // session expires. Redirect with true ends the request, so the getter
                        // never returns null to its callers.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }
                return _category;
            }
            set
            {
                _category = value;
                this.SessionItems["CurrentCategory"] = _category;
            }
        }

        /// <summary>
        /// Retrieves the unique Session Key that identifies
        /// this Control.  If there's not a unique SessionKey
        /// in the Page ViewState, one is generated.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // The GUID lives in ViewState, so it survives postbacks and is unique to this
                // rendering of the control. Two open pages therefore keep separate session buckets
                // and do not overwrite each other's category.
                if (!(this.ViewState[SESSION_KEY] is string))
                {
                    // Generate and save a new random GUID as the session key for this user control.
                    Guid s = System.Guid.NewGuid();
                    this.ViewState.Add(SESSION_KEY, s.ToString());
                }
                return this.ViewState[SESSION_KEY] as string;
            }
        }

        /// <summary>
        /// Gets the Dictionary of saved data items.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    // Looked up once per request and cached in the field. The same dictionary
                    // instance is stored in Session, so writes to it persist without being
                    // reassigned.
                    if (Session[SessionKey] is ListDictionary)
                        _sessionItems = Session[SessionKey] as ListDictionary;
                    else
                        Session[SessionKey] = _sessionItems = new ListDictionary();
                }
                return _sessionItems;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Called by the server to allow the control to perform any
        /// initializations after the entire page has been initialized.
        /// </summary>
        /// <param name="e">The EventArgs</param>
        /// <remarks>
        /// This method checks that the head tag has the
        /// attribute 'runat' with a value of 'server'. If it does 
        /// not, this method throws an exception. This is because not every page uses
        /// this control. The pages that use this control have to have the 
        /// proper header tag.
        /// </remarks>
        protected override void OnInit(EventArgs e)
        {
            // Page.Header is null unless the head tag has runat="server".
            if (this.Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }
            else
            {
                /* Add the link literal for the CategoryDetail.ascx.css styles. The <link> tag literal
                 * is added as the first child of the <head> tag.
                 */
                LiteralControl cssLink = new LiteralControl(
                    String.Format(
                        "{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", 
                        this.ResolveUrl("CategoryDetail.ascx.css"),
                        Environment.NewLine
                    )
                );
                // Inserting at index 0 places this stylesheet before the page's own links, so
                // later rules in the head take precedence over it.
                this.Page.Header.Controls.AddAt(0, cssLink);
            }

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //Add the element to the page instead of the markup section.
                var cDetailScript = new ScriptReference(this.ResolveUrl("CategoryDetail.ascx.js"));
                // GetCurrent returns null when the page has no ScriptManager, so this line
                // requires one on the page.
                ScriptManager.GetCurrent(Page).Scripts.Add(cDetailScript);
            }

            // If this is the first load of this page then save the current Assembled page in the Session
            // so repeated posts to this page do not need to be reloaded from the database.
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["categoryID"] != null)
                {
                    this.txtCategoryID.Value = Request.QueryString["categoryID"];
                }
                else
                {
                    // Redirect without the endResponse argument ends the response, so the loading
                    // below never runs without a category ID.
                    Response.Redirect("Categories.aspx?menuid=" + Request.QueryString["menuid"]);
                }

                //Turn off corresponding tabs if the site options are disabled.
                if (!SysConfig.Global.OthersToNotifyEnabled)
                {
                    // Tab indexes follow the tab order in the markup: 1 is custom fields, 2 is
                    // others to notify, 3 is rep skills and 4 is group access. Reordering the tabs
                    // breaks these lookups and the SelectedIndex checks further down.
                    this.uxRadTabStrip.Tabs[2].Visible = false;
                }
                //turn off custom fields tab if custom fields are disabled
                if (SysConfig.Incident.CustomFields.Enabled)
                {
                    this.uxRadTabStrip.Tabs[1].Visible = true;
                }
                else
                {
                    this.uxRadTabStrip.Tabs[1].Visible = false;
                }
                // The list loads must run before LoadFieldValues, which selects the category's
                // current SLA and approval cycle among their items.
                LoadApprovalCycles();
                LoadSLATypes();
                LoadFieldValues();
                LoadAssociatedCorrespondenceTemplates();
            }
        }

        //The Page Cancel button will alway navigate back to the detals view
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            //Redirect back to the DetailsView
            Response.Redirect("Categories.aspx?menuid=" + Request.QueryString["menuid"] + "&categoryID=" + this.txtCategoryID.Value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Update the control state for the "Available to Customers" checkbox.
        /// </summary>
        private void UpdateUIFromParentCategory()
        {
            if (CurrentCategory.Parent == null)
            {
                this.cboAvailableToEUD.Enabled = true;
                return;
            }
            // A child category can be made visible to customers only while its parent is.
            this.cboAvailableToEUD.Enabled = CurrentCategory.Parent.AvailableToCustomers;
        }

        /// <summary>
        /// Resets the value of all of the fields on the form.
        /// </summary>
        private void ResetFieldValues()
        {
            this.txtEntry.Text = "";
            this.txtCallScript.Text = "";
            // ID=0 opens the custom fields frame with no existing collection.
            this.ifrCustomFields.Attributes["src"] = "../../../../Configuration/Options/Resources/CustomFieldsIframe.aspx?ID=0&IsForIncident=true&height=360";
            this.lstSLAType.Items.Clear();
            LoadSLATypes();
            LoadApprovalCycles();
            this.cboAvailableToEUD.Checked = false;
            this.cboAvailableToEUD.Enabled = true;
            this.uxPanel_AddSkills.Visible = false;
            this.uxPanel_SkilledRepsGrid.Visible = true;
            this.uxOthersToNotify_Category.CurrentOTN = new CustomerCollection();
           this.uxRepSelect_Skills.PreSelectedReps.Clear();
            this.uxRepSelect_Skills.SelectedReps.Clear();
            CurrentCategory = new Category();
        }/// <summary>
        /// Loads the values from the currently selected Category into the appropriate editable controls.
        /// </summary>
        private void LoadFieldValues()
        {
            // DataBind raises the Selecting event, which reads CurrentCategory.Skills, so it needs
            // the category loaded first.
            uxGridView_SkilledReps.DataBind();
            foreach (Skill skill in CurrentCategory.Skills)
            {
                uxRepSelect_Skills.PreSelectedReps.Add(skill.SupportRepresentative);
            }
            foreach (Group group in CurrentCategory.GroupsWithAccess)
            {
                uxGroupSelect.PreSelectedGroups.Add(group);
            }
            txtGuid.Value = CurrentCategory.Guid.ToString();
            this.txtEntry.Text = CurrentCategory.Entry;
            this.txtCallScript.Text = CurrentCategory.CallScript;
            // Holds the SLA as it was when the page first loaded. Save compares the new selection
            // against this value to decide whether incidents must be updated.
            this.txtOldSLAID.Value = CurrentCategory.SlaID.ToString();

            if (CurrentCategory.SlaID > 0)
            {
                // LoadSLATypes binds only active SLAs, so a category on an inactive SLA is not
                // found among the items.
                ListItem lstItem = lstSLAType.Items.FindByValue(CurrentCategory.ServiceLevelAgreement.Identifier.ToString());
                if (lstItem == null)
                {
                    //If the currentSLAID is not in the active SLA list, it is an inactive SLA, and we must manually add it to the list.
                    lstSLAType.Items.Add(new ListItem(CurrentCategory.ServiceLevelAgreement.Name, CurrentCategory.ServiceLevelAgreement.Identifier.ToString()));
                    // The inactive SLA was just appended, so it is the last item.
                    lstSLAType.SelectedIndex = lstSLAType.Items.Count - 1; //Select the inactive SLA in the list     
                }
                else
                {
                    lstItem.Selected = true;
                }
            }
            if (SysConfig.Incident.Approvals.Enabled)
            {
                CurrentCategory.LoadSpan.ApprovalCycle.Load = true;
                ListItem lstItem = uxDropDownList_ApprovalCycle.Items.FindByValue(CurrentCategory.ApprovalCycle.Identifier.ToString());
                if (lstItem != null)
                {
                    lstItem.Selected = true;
                }
            }
            if (CurrentCategory.CustomFieldCollectionIdentifier > 0)
            {
                ifrCustomFields.Attributes["src"] = "../../../../Configuration/Options/Resources/CustomFieldsIframe.aspx?IsForIncident=true&height=360&ID=" + CurrentCategory.CustomFieldCollectionIdentifier.ToString();
            }

            // Load the value for the available to customers field.
            CategoryLoadSpan cls = new CategoryLoadSpan(false);
            cls.AvailableToCustomers.Load = true;
            // A category with no parent shows its own setting. Otherwise the parent is read fresh
            // with only AvailableToCustomers loaded. When the parent is hidden from customers, the
            // child is shown unchecked and locked.
            if (CurrentCategory.Parent.IsNew || CategoryService.Get(CurrentCategory.Parent.Identifier, cls).AvailableToCustomers)
            {
                this.cboAvailableToEUD.Checked = CurrentCategory.AvailableToCustomers;
                // Holds bool.ToString(), which is "True" or "False". It is set only when the
                // parent allows customer visibility.
                txtPreviousAvailableToEUDValue.Value = CurrentCategory.AvailableToCustomers.ToString();
            }
            else
            {
                cboAvailableToEUD.Enabled = false;
                cboAvailableToEUD.Checked = false;
            }
            uxOthersToNotify_Category.CurrentOTN = CurrentCategory.OtherCustomersToNotify;
            uxOthersToNotify_Category.CurrentRepsOTN = CurrentCategory.OtherRepsToNotify;
            uxOthersToNotify_Category.BindGrid();
        }

        /// <summary>
        /// Loads all active SLA types into the SLA drop down menu.
        /// </summary>
        private void LoadSLATypes()
        {
            using (SLAProxyService sPS = new SLAProxyService())
            {
                this.lstSLAType.DataTextField = "SLA_NAME";
                this.lstSLAType.DataValueField = "ID";
                this.lstSLAType.DataSource = sPS.GetAllSLAsForDisplay(false);  // Pass in false to not load inactive slas
                this.lstSLAType.DataBind();
            }

            // The empty value is what Save reads as no SLA, which stores SlaID 0.
            ListItem l_li_None = new ListItem("None", "");
            this.lstSLAType.Items.Insert(0, l_li_None);
        }

        /// <summary>
        /// Loads all approval cycles, to be used when selecting an approval cycle.
        /// </summary>
        private void LoadApprovalCycles()
        {
            ApprovalCycleLoadSpan load_span = new ApprovalCycleLoadSpan(false);
            load_span.Name.Load = true;
            ApprovalCycleCollection cycles = ApprovalCycleCollectionService.Get(load_span);
            uxDropDownList_ApprovalCycle.DataTextField = "Name";
            uxDropDownList_ApprovalCycle.DataValueField = "Identifier";
            uxDropDownList_ApprovalCycle.DataSource = cycles;
            uxDropDownList_ApprovalCycle.DataBind();

            // Value "0" is parsed by Save into an ApprovalCycle with identifier 0.
            ListItem defaultItem = new ListItem("None", "0");
            uxDropDownList_ApprovalCycle.Items.Insert(0, defaultItem);
        }

        /// <summary>
        /// Loads all correspondence templates, to be
        /// Used when associating correspondence templates to a category.
        /// </summary>
        private void LoadAssociatedCorrespondenceTemplates()
        {
            //load up the wcTreeView
            CorrespondenceTemplateLoadSpan cls = new CorrespondenceTemplateLoadSpan(false);
            cls.Title.Load = true;
            cls.TemplateActive.Load = true;
            RadTreeNode newNode = null;

            foreach (CorrespondenceTemplate correspondence in CorrespondenceTemplateCollectionService.Get(cls))
            {
                //create new node and assign the correspondence template id with the node id
                newNode = new RadTreeNode(correspondence.Title, correspondence.Identifier.ToString());

                //Set the current nodes to checked, if this category already has that template associated wtih it.
                if (CurrentCategory.AssociatedCorrespondenceTemplates.Contains(correspondence))
                {
                    newNode.Checked = true;
                }
                if (!correspondence.TemplateActive)
                {
                    newNode.Text += " (Inactive)";
                }
                if (!uxRadTreeViewCorrTemplates.Nodes.Contains(newNode))
                    uxRadTreeViewCorrTemplates.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// Loops through all of the correspondence templates in this category, and returns the ones that are checked.
        /// </summary>
        /// <returns>Collection of all correspondence templates with the "Is checked" marker true.</returns>
        private CorrespondenceTemplateCollection GetSelectedCorrespondenceTemplates()
        {
            CorrespondenceTemplateCollection templates = new CorrespondenceTemplateCollection();
            int templateid;
            foreach (RadTreeNode node in uxRadTreeViewCorrTemplates.CheckedNodes)
            {
                templateid = 0;
                // Nodes whose value is not an integer are skipped. Each template is built from its
                // identifier alone.
                if (int.TryParse(node.Value, out templateid))
                {
                    templates.Add(new CorrespondenceTemplate(templateid));
                }
            }
            return templates;
        }/// <summary>
        /// Clears the entry field containers.
        /// </summary>
        private void ClearEntryFields()
        {
            txtOldSLAID.Value = "";
            txtCustFieldCollID.Value = "";
        }
        /// <summary>
        /// Saves or Udates a Category on the PostBack if appropriate and
        /// navigates back to the detailsView.  Called by the OK button.
        /// </summary>
        protected void uxButton_OK_Click(object sender, EventArgs e)
        {
            Category cat = null;
            if (this.txtCategoryID.Value != string.Empty)
                cat = new Category(int.Parse(this.txtCategoryID.Value), new CategoryLoadSpan(true));
            // Changing group access on an existing category that has children does not save
            // straight away. The modal asks how the change should reach related entities, and
            // ModalOkButtonClick then does the save.
            if (txtGroupAccessChanged.Value == "true" && txtEditMode.Value!=DetailsMode.Add.ToString() && cat.HasChildren)
            {
                uxModalPopupExtender1.Show();
            }
            else
            {
                if (this.Save(RelatedEntitiesGroupSaveType.None))
                {
                    //refresh categories so child/parent sla info is accurate
                    SysConfig.Refresh();
                    Response.Redirect("Categories.aspx?menuid=" + Request.QueryString["menuid"] + "&categoryID=" + this.txtCategoryID.Value);
                }
            }
        }/// <summary>
        /// Saves the Category with the chosen group save type and, if the save succeeded, refreshes the SysConfig
        /// and redirects to the Categories page.
        /// </summary>
        protected void ModalOkButtonClick(object sender, EventArgs e)
        {
            bool ok = false;
            // "0" maps to None and "1" to AddOnly. Any other value, including no selection, maps
            // to ReplaceAll.
            if (uxRadGroupSaveChoices.SelectedValue == "0")
            {
                ok = this.Save(RelatedEntitiesGroupSaveType.None);
            }
            else if (uxRadGroupSaveChoices.SelectedValue == "1")
            {
                ok = this.Save(RelatedEntitiesGroupSaveType.AddOnly);
            }
            else
            {
                ok = this.Save(RelatedEntitiesGroupSaveType.ReplaceAll);
            }
            if (ok)
            {
                SysConfig.Refresh();
                Response.Redirect("Categories.aspx?menuid=" + Request.QueryString["menuid"] + "&categoryID=" + this.txtCategoryID.Value);
            }
        }

        /// <summary>
        /// Saves the current Category, to be used by the OK buttons.
        /// </summary>
        private bool Save(RelatedEntitiesGroupSaveType groupsSaveType)
        {
            bool isAdd = txtEditMode.Value == DetailsMode.Add.ToString();
            //Update the current Category with changed field values.
            if (this.txtEntry.Text != "")
            {
                // new Guid throws FormatException if the hidden field does not hold a GUID string.
                this.CurrentCategory.Guid = new Guid(txtGuid.Value);
                this.CurrentCategory.Entry = this.txtEntry.Text;
                this.CurrentCategory.CallScript = this.txtCallScript.Text;
                if (SysConfig.Incident.Approvals.Enabled)
                {
                    this.CurrentCategory.ApprovalCycle = new ApprovalCycle(int.Parse(this.uxDropDownList_ApprovalCycle.SelectedValue));
                }
                this.CurrentCategory.AvailableToCustomers = this.cboAvailableToEUD.Checked;
                //Set the custom field collection only if a non-zero value was given
                if (this.txtCustFieldCollID.Value != "" && this.txtCustFieldCollID.Value != "0")
                {
                    this.CurrentCategory.CustomFieldCollectionIdentifier = int.Parse(txtCustFieldCollID.Value);
                }
                bool slaChanged = false;
                //Set the slaId
                if ((this.lstSLAType.SelectedValue) == "")
                {
                    if (!(isAdd))
                    {
                        // Only an edit can flag a change; an add never does. In an edit, choosing
                        // None marks a change unless the old SLA was already 0. For example, an
                        // old value of "5" with None selected gives true.
                        slaChanged = !(0 == int.Parse(this.txtOldSLAID.Value));
                    }
                    this.CurrentCategory.SlaID = 0;
                }
                    //Otherwise set the slaId to the selected SLA unless it is "0".
                else if ((this.lstSLAType.SelectedValue) != "0")
                {
                    if (!(isAdd))
                    {
                        slaChanged = int.Parse(this.lstSLAType.SelectedValue) != int.Parse(this.txtOldSLAID.Value);
                    }
                    this.CurrentCategory.SlaID = int.Parse(this.lstSLAType.SelectedValue);
                }

                //Save proper OtnLists
                CurrentCategory.OtherCustomersToNotify = uxOthersToNotify_Category.CurrentOTN;
                CurrentCategory.OtherRepsToNotify = uxOthersToNotify_Category.CurrentRepsOTN;
                //Save proper skills list
                CurrentCategory.Skills = CurrentCategory.Skills;
                CurrentCategory.GroupsWithAccess = this.CurrentCategory.GroupsWithAccess;
                CurrentCategory.AssociatedCorrespondenceTemplates = GetSelectedCorrespondenceTemplates();
                try
                {
                    // HandleSlaChange runs only after the save succeeds, so incidents are
                    // recalculated against the stored SLA. If the save throws a
                    // DuplicateEntryException, no incident is touched.
                    CategoryService.Save(CurrentCategory, groupsSaveType);
                    //If sla changed, update all incidents that are currently using that sla.
                    if (slaChanged)
                    {
                        HandleSlaChange(CurrentCategory.Identifier);
                        slaChanged = false;
                    }
                }
                catch (Fenvolia.Exceptions.DuplicateEntryException ex)
                {
                    ScriptManager.RegisterClientScriptBlock(
                        this.Page, this.GetType(), "duplicateEntryJS", String.Format("alert(unescape('{0}'))", ex.Message.Replace("'", "%27")), true);
                    return false;
                }

                // Runs only after a successful save, because the duplicate-entry path returns
                // before reaching it.
                ClearEntryFields();
            }
            return true;
        }

        protected void HandleSlaChange(int intID)
        {
            IncidentLoadSpan ils = new IncidentLoadSpan(false);
            ils.CurrentSlaMatrix.LoadAllProperties();
            ils.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
            ils.Number.Load = true;
            ils.LastEscalationDate.Load = true;
            ils.ModifiedBy.Load = true;
            ils.ModifiedDate.Load = true;
            ils.CreatedDate.Load = true;
            ils.EffectiveSla.LoadAllProperties();
            ils.EscalationEvent.Load = true;
            ils.AutoRouteLevel.Load = true;
            ils.Priority.Load = true;
            ils.Category.ServiceLevelAgreement.Name.Load = true;
            ils.SlaClosureNotificationStatus.Load = true;
            ils.Source.Load = true;
            ils.MissedEmergencyEscalationsCount.Load = true;
            ils.EffectiveSla.Name.Load = true;
            ils.Status.Type.Load = true;
            ils.Status.Label.Load = true;
            ils.Assignee.Load = true;
            IncidentStatusTypes incidentStatusFilter = 0;
            // The combined flags select incidents that are not deleted, whether active or
            // inactive.
            incidentStatusFilter = incidentStatusFilter | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened | IncidentStatusTypes.Scheduled;
            incidentStatusFilter = incidentStatusFilter | IncidentStatusTypes.Active;
            incidentStatusFilter = incidentStatusFilter | IncidentStatusTypes.Closed;
            var incidents = IncidentCollectionService.Get(ils, incidentStatusFilter, new Category(intID)); //lists all incidents that use the updated category.
            foreach (Incident incident in incidents)
            {
                //Only update incidents whose effective sla comes from the category,
                //or whose category has no sla.
                if ((incident.Category.ServiceLevelAgreement == incident.EffectiveSla) || (incident.Category.ServiceLevelAgreement.IsNew))
                {
                    // An incident is saved only when its effective SLA differs from the one its
                    // current SLA matrix resolves. Incidents that already match are left
                    // untouched, so they get no new modified date and no escalation event.
                    if (incident.EffectiveSla != incident.CurrentSlaMatrix.EffectiveSla)
                    {
                        incident.ModifiedBy = new SupportRepresentative();
                        // DateTime.Now gives server local time.
                        incident.ModifiedDate = DateTime.Now; 
                        incident.EscalationEvent = EscalationEvents.SlaChanged;
                        IncidentService.Save(incident);
                    }
                }                
            }//end foreach

            CategoryLoadSpan cls = new CategoryLoadSpan(false);
            var categories = CategoryCollectionService.GetChildren(cls, new Category(intID));
            foreach (Category category in categories)
            {
                // Recurses into every child category, so each descendant's incidents are
                // recalculated as well. The work grows with the whole subtree, one incident query
                // and one child query per category.
                HandleSlaChange(category.Identifier);
            }
        }//end function

        /// <summary>
        /// Shows that Privilege Grid for adding Support Reps,
        /// hides GridView, and saves the updated session state.
        /// </summary>
        protected void uxLinkButton_ShowAddReps_Click(object sender, EventArgs e)
        {
            this.uxPanel_AddSkills.Visible = true;
            this.uxPanel_SkilledRepsGrid.Visible = false;
            this.uxRepSelect_Skills.ResetSearchString();
            uxPanel_Buttons.Visible = false;
            uxPanel_Add.Visible = true;
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "resizeAddSkills", "adjustAddSkillsSize();", true);
        }

        /// <summary>
        /// Removes all selected Skills from the current Category and
        /// refreshes Skills Grid.
        /// </summary>
        protected void uxLinkButton_RemoveReps_Click(object sender, EventArgs e)
        {
            SkillCollection currentSelectedSkills = new SkillCollection();
            SkillCollection remainingSkills = new SkillCollection();

            foreach (Skill skill in CurrentCategory.Skills)
            {
                // Grid selections are keyed by RepId as a string.
                if (uxGridView_SkilledReps.RowSelector.SelectedValues.Contains(skill.RepId.ToString()))
                {
                    currentSelectedSkills.Add(skill);
                }
                else
                {
                    remainingSkills.Add(skill);
                }
            }

            foreach (Skill skill in currentSelectedSkills)
            {
                // Clearing the key and the preselection lets the removed rep be picked again and
                // keeps the key from staying selected in the grid.
                uxGridView_SkilledReps.RowSelector.SelectedValues.Remove(skill.RepId.ToString());
                uxRepSelect_Skills.PreSelectedReps.Remove(skill.SupportRepresentative);
            }

            CurrentCategory.Skills = remainingSkills;

            uxGridView_SkilledReps.DataBind();
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "resizeSkills", "adjustSkillsSize();", true);
        }

        /// <summary>
        /// Function that updates the Skill Level when somebody chooses a new value
        /// </summary>
        /// <param name="sender">Should be the DropDownMenu</param>
        /// <param name="e">The EventArgs</param>
        protected void uxDropDownList_SkillLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Inside a grid row, the dropdown's NamingContainer is its GridViewRow. UpdateRow with
            // false skips validation and raises RowUpdating for that row.
            GridViewRow row = (sender as DropDownList).NamingContainer as GridViewRow;
            ((GridView)uxGridView_SkilledReps).UpdateRow(row.RowIndex, false);
        }

        /// <summary>
        /// Method to fill Gridview data
        /// </summary>
        /// <param name="sortExpression">Name of property in collection to sort on</param>
        /// <returns>collection of skills</returns>
        public static SkillCollection Select(SkillCollection skills, string sortExpression)
        {
            // Sorts the passed collection in place, which is the category's own collection held in
            // session, so the new order sticks across postbacks. A null or empty expression leaves
            // the order as it is.
            if (sortExpression != null && sortExpression != string.Empty) skills.Sort(sortExpression);
            return skills;
        }

        /// <summary>
        /// Method to update gridview data
        /// </summary>
        public static void Update(int level, int repId, string repDisplayName)
        {
        }

        /// <summary>
        /// Method to update populate skill levels dropdownmenu
        /// </summary>
        public static List<Skill> SelectSkills()
        {
            return CategoryDetail.SkillLevels;
        }

        /// <summary>
        /// Passes the current category skills to the data source.
        /// Fires when the gridview selects its data.
        /// </summary>
        protected void uxObjectDataSource_SkilledReps_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The parameter name must match the skills parameter of the static Select used by the
            // data source.
            e.InputParameters.Add("skills", CurrentCategory.Skills);
        }

        /// <summary>
        /// Saves changes to the skill collection in the current category without resetting the collection
        /// If we assigned an entirely new collection it would Load the collection from the database again.
        /// </summary>
        protected void uxGridView_SkilledReps_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            foreach (Skill skill in CurrentCategory.Skills)
            {
                // Throws if the key is missing or not an integer. Only the first skill for the rep
                // is updated.
                int key = int.Parse(e.Keys["RepId"].ToString());
                //if skill repID == e.Keys["RepID"]
                if (skill.SupportRepresentative.Identifier == key)
                {
                    // Throws unless the new level is an integer.
                    int value = int.Parse(e.NewValues["Level"].ToString());
                    skill.Level = value;
                    CurrentCategory.Skills.LoadSpan.SetState(LoadSpanState.Dirty);
                    break;
                }
            }
        }

        /// <summary>
        /// When the add button is pressed we show a list of groups to add.
        /// </summary>
        protected void uxLinkButton_AddGroup_Click(object sender, EventArgs e)
        {
            uxPanel_AddGroups.Visible = true;
            uxAccessGroupsGrid.Visible = false;            
            uxPanel_Buttons.Visible = false;
            uxPanel_Add.Visible = true;
        }

        protected void uxLinkButton_RemoveGroup_Click(object sender, EventArgs e)
        {
            GroupCollection groupsToBeRemoved = new GroupCollection();
            GroupCollection remainingGroups = new GroupCollection();
            //Create group collection of removed groups.
            foreach (Group grp in this.CurrentCategory.GroupsWithAccess)
            {
                if (this.uxGridView_PermissionGroups.RowSelector.SelectedValues.Contains(grp.Identifier.ToString()))
                {
                    groupsToBeRemoved.Add(grp);
                }
                else
                {
                    remainingGroups.Add(grp);
                }
            }

            foreach (Group grp in groupsToBeRemoved)
            {
                // Clearing the key and the preselection lets the removed group be picked again.
                uxGridView_PermissionGroups.RowSelector.SelectedValues.Remove(grp.Identifier.ToString());
                uxGroupSelect.PreSelectedGroups.Remove(grp);
            }

            this.CurrentCategory.GroupsWithAccess = remainingGroups;

            uxGridView_PermissionGroups.DataBind();
            // Setting this flag makes the OK button show the group-save prompt for categories that
            // have children.
            txtGroupAccessChanged.Value = "true";
        }

        /// <summary>
        /// Method to fill Gridview data
        /// </summary>
        /// <param name="sortExpression">Name of property in collection to sort on</param>
        /// <returns>collection of groups</returns>
        public static GroupCollection Select(GroupCollection groups, string sortExpression)
        {
            if (sortExpression != null && sortExpression != string.Empty) groups.Sort(sortExpression);
            return groups;
        }

        /// <summary>
        /// Passes the current category groups to the data source.
        /// Fires when the gridview selects its data.
        /// </summary>
        protected void uxObjectDataSource_PermissionGroups_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The parameter name must match the groups parameter of the static Select used by the
            // data source.
            e.InputParameters.Add("groups", CurrentCategory.GroupsWithAccess);
        }
       #endregion
        /// <summary>
        /// Adds all reps selected through the dropdown up on the rep addition page.  This calls object datasource selecting
        /// and then databinds the unsaved skills.
        /// </summary>
        /// <param name="sender">The add button on the add skilled reps page in the detail view in the skills tab</param>
        protected void uxButton_AddRep_Click(object sender, EventArgs e)
        {
            // Only the skills tab (3) and the group access tab (4) add anything. From any other
            // tab this only restores the button panels.
            if (uxRadTabStrip.SelectedIndex == 3)
            {
                //Add the selected reps to the list
                SkillCollection newSkills = new SkillCollection();
                foreach (Skill oldSkill in CurrentCategory.Skills)
                {
                    newSkills.Add(oldSkill);
                }
                foreach (SupportRepresentative tempSelectedRep2 in uxRepSelect_Skills.SelectedReps)
                {
                    tempSelectedRep2.LoadSpan.DisplayName.Load = true;
                    // Marks the rep as already added so the picker treats it as taken.
                    uxRepSelect_Skills.PreSelectedReps.Add(new SupportRepresentative(tempSelectedRep2.Identifier));

                    //If we only commit adding of skills when Ok is called our dataset will lag behind the state.
                    Skill newSkill = new Skill();
                    newSkill.SupportRepresentative = new SupportRepresentative(tempSelectedRep2.Identifier);
                    // New skills start at level 1, the lowest entry of SkillLevels.
                    newSkill.Level = 1;
                    newSkill.Category = new Category(CurrentCategory.Identifier);
                    newSkills.Add(newSkill);
                }
                //clear selection
                uxRepSelect_Skills.SelectedReps.Clear(); 

                //Hide add skilled reps page
                uxPanel_AddSkills.Visible = false;
                uxPanel_SkilledRepsGrid.Visible = true;

                //databind and update the skills list to what it was and what we've added
                CurrentCategory.Skills = newSkills;
                uxGridView_SkilledReps.DataBind();
            }
            else if (uxRadTabStrip.SelectedIndex == 4)
            {
                //Add the selected groups to the list
                GroupCollection newGroups = new GroupCollection();
                foreach (Group oldGroup in CurrentCategory.GroupsWithAccess)
                {
                    newGroups.Add(oldGroup);
                }
                foreach (Group tempSelectedGroup in uxGroupSelect.SelectedGroups)
                {
                    uxGroupSelect.PreSelectedGroups.Add(new Group(tempSelectedGroup.Identifier, new GroupLoadSpan(true)));
                    newGroups.Add(tempSelectedGroup);
                }
                uxGroupSelect.SelectedGroups.Clear(); //unselect those added groups
                
                uxPanel_AddGroups.Visible = false;
                uxAccessGroupsGrid.Visible = true;

                //databind and update the group list to what it was and what we've added
                CurrentCategory.GroupsWithAccess = newGroups;
                this.uxGridView_PermissionGroups.DataBind();
                // Adding groups counts as a group access change, the same as removal.
                txtGroupAccessChanged.Value = "true";
            }
            uxPanel_Buttons.Visible = true;
            uxPanel_Add.Visible = false;
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "resizeSkills", "adjustSkillsSize();", true);
        }
        protected void uxButton_CancelAdd_Click(object sender, EventArgs e)
        {
            //Reset the list
            if (uxRadTabStrip.SelectedIndex == 3)
            {
                uxRepSelect_Skills.SelectedReps.Clear();
                uxPanel_AddSkills.Visible = false;
                uxPanel_SkilledRepsGrid.Visible = true;
            }
            else if (uxRadTabStrip.SelectedIndex == 4)
            {
                uxPanel_AddGroups.Visible = false;
                uxAccessGroupsGrid.Visible = true;
            }
            uxPanel_Buttons.Visible = true;
            uxPanel_Add.Visible = false;
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "resizeSkills", "adjustSkillsSize();", true);            
        }
        /// <summary>
        /// Resets panels and prepares for postback after the hidden OkButton is pressed on tab selecting postback that happens with data has been
        /// edited.
        /// </summary>
        protected void uxButton_TabAction_Click(object sender, EventArgs e)
        {
            //if the user clicked the rep skills tab and the selecting rep page is visible, make it invisible and go back to grid.
            if (uxRadTabStrip.SelectedIndex == 3)
            {
                if (uxPanel_AddSkills.Visible == true)
                {
                    uxPanel_AddSkills.Visible = false;
                    uxRepSelect_Skills.SelectedReps.Clear();
                    uxPanel_SkilledRepsGrid.Visible = true;
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "resizeSkills", "adjustSkillsSize();", true);
                }
            }
            else if (uxRadTabStrip.SelectedIndex == 4)
            {
                if (uxPanel_AddGroups.Visible == true)
                {
                    uxPanel_AddGroups.Visible = false;
                    uxAccessGroupsGrid.Visible = true;
                }
            }
            uxPanel_Add.Visible = false;
            uxPanel_Buttons.Visible = true;
        }

    }
}
