/*
 * Edits a single change template in an ASP.NET Web Forms page. On the first request,
 * CurrentChangeTemplate loads the template named by the ID query value, or creates a new one, and
 * parks it in a per-page dictionary in Session. The key for that dictionary is a GUID kept in
 * ViewState. Page_Load fills the lists and copies the template into the controls. On every
 * postback, HandlePostBack copies the controls back into that same session object before any
 * control event runs, so Save and Delete act on the edited values. Two sub-views (the
 * urgency/impact mapping grid and the route-method key dropdown) are swapped in and out by
 * toggling control visibility and reloading lists.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Exceptions;
using System.Data;
using Fenvolia.cSupport.Facade.Services;
using System.Collections.Specialized;
using Fenvolia.Common.userControls;
using System.Web;

namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
    public partial class ChangeTemplates : LicensedPageBase
    {
        #region Session State

        /// <summary>
        /// ViewState key under which this page instance keeps its GUID; the GUID value, not this
        /// string, is the Session key.
        /// </summary>
        const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        /// <summary>
        /// Creates a GUID string the first time it is read and reuses it afterwards. ViewState
        /// travels with the page, so every postback of one page instance gets the same key, while
        /// another tab opening the page gets its own GUID and its own session slot.
        /// </summary>
        private string SessionKey
        {
            get
            {
                if (!(this.ViewState[SESSION_KEY] is string))
                {
                    Guid sessKey = Guid.NewGuid();
                    this.ViewState.Add(SESSION_KEY, sessKey.ToString());
                }
                return this.ViewState[SESSION_KEY] as string;
            }
        }

        private ListDictionary _sessionItems;

        /// <summary>
        /// Resolves the Session slot once per request and caches it in _sessionItems. If the slot
        /// is empty or holds something other than a ListDictionary, a new dictionary is created and
        /// stored there.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    if (Session[this.SessionKey] is ListDictionary)
                    {
                        _sessionItems = Session[this.SessionKey] as ListDictionary;
                    }
                    else
                    {
                        _sessionItems = new ListDictionary();
                        Session[this.SessionKey] = _sessionItems;
                    }
                }
                return _sessionItems;
            }
        }

        #endregion

        private ChangeTemplate _currentChangeTemplate;

        /// <summary>
        /// On a first request, loads the template by the ID query value or creates a blank one,
        /// then stores it in SessionItems. On a postback, it reads that stored copy back. A
        /// non-numeric ID makes int.Parse throw. The result is cached in _currentChangeTemplate for
        /// the rest of the request.
        /// </summary>
        private ChangeTemplate CurrentChangeTemplate
        {
            get
            {
                if (_currentChangeTemplate == null)
                {
                    if (!this.Page.IsPostBack)
                    {
                        if (Request.QueryString["ID"] != null)
                        {
                            // Marks which related members Get fetches together with the template,
                            // such as the mapping's impact and urgency names shown by
                            // UpdateDefaultMappingLabels.
                            ChangeTemplateLoadSpan loadSpan = new ChangeTemplateLoadSpan(true);
                            loadSpan.Assignee.DisplayName.Load = true;
                            loadSpan.DefaultAssigneeOption.Load = true;
                            loadSpan.DefaultMapping.Impact.Name.Load = true;
                            loadSpan.DefaultMapping.Urgency.Name.Load = true;
                            loadSpan.DefaultMapping.Priority.Load = true;
                            loadSpan.ServiceLevelAgreement.Name.Load = true;
                            loadSpan.DefaultStatus.Type.Load = true;
                            loadSpan.Category.CallScript.Load = true;
                            loadSpan.DefaultChangeType.Type.Load = true;
                            loadSpan.AssigneeGroup.Name.Load = true;

                            _currentChangeTemplate = ChangeTemplateService.Get(int.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else
                        {
                            _currentChangeTemplate = new ChangeTemplate();
                        }

                        // Later postbacks take the else-if branch below, so the template must be
                        // stored here or they would find nothing.
                        this.SessionItems["CurrentChangeTemplate"] = _currentChangeTemplate;
                    }
                    else if (this.SessionItems["CurrentChangeTemplate"] is ChangeTemplate)
                    {
                        _currentChangeTemplate = (this.SessionItems["CurrentChangeTemplate"] as ChangeTemplate);
                    }
                    else
                    {
                        // A postback whose session copy is gone (for example after the session
                        // expired) is sent to the error page with the current URL encoded. Passing
                        // true ends the response, so callers never get null back from this getter.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }
                return _currentChangeTemplate;
            }
            // Keeps the cached field and the session copy pointing at the same object.
            set
            {
                _currentChangeTemplate = value;
                this.SessionItems["CurrentChangeTemplate"] = _currentChangeTemplate;
            }
        }

        /// <summary>
        /// The lists are filled before LoadFieldValues because it selects the template's values
        /// among the bound items; the SLA lookup, for example, searches the items that LoadSLAs has
        /// just bound.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.LoadCustomStatuses();
                this.LoadChangeTypes();
                this.LoadSLAs();

                // The skill-based options are added only here, so radio indexes 4 and 5 exist only
                // when categories are enabled. LoadFieldValues falls back to index 0 for the skill
                // methods otherwise.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    rbRouteMethod.Items.Add(new ListItem("By Skill", IncidentRouteMethod.BySkill.ToString()));
                    rbRouteMethod.Items.Add(new ListItem("By Location By Skill", IncidentRouteMethod.ByLocationBySkill.ToString()));
                }
                else
                {
                    uxDiv_Category.Visible = false;
                }

                if (!SysConfig.Global.EUDEnabled)
                {
                    uxPageViewFormat.Visible = false;
                    // Hides the third tab together with its page view when EUD is off;
                    // HandlePostBack and LoadFieldValues likewise skip the header and footer
                    // editors in that case.
                    uxRadTabStrip.Tabs[2].Visible = false;
                }

                // An existing template fills the controls and shows Delete. A new one shows the
                // system default mapping instead. Either way uxHiddenField_DefaultMapping gets an
                // identifier, which HandlePostBack parses on every postback.
                if (!this.CurrentChangeTemplate.IsNew)
                {
                    this.LoadFieldValues();
                    this.uxButton_Delete.Visible = true;
                }
                else
                {
                    this.UpdateDefaultMappingLabels(SysConfig.Change.DefaultMapping);
                    this.uxHiddenField_DefaultMapping.Value = SysConfig.Change.DefaultMapping.Identifier.ToString();
                }

                // LoadFieldValues has already set this to the template's GUID for an existing
                // template, so only a new template gets a fresh one. The attachments frame below
                // is keyed by this value, and Save assigns the same value to the template.
                if (string.IsNullOrEmpty(this.txtTemplateGuid.Value))
                    this.txtTemplateGuid.Value = Guid.NewGuid().ToString();

                // The enum is sent as its integer value. TrimEnd('/') avoids a double slash when
                // the application path is the site root "/".
                string attachmentsType = ((int)Fenvolia.cSupport.Web.AttachmentTypes.ChangeTemplate).ToString();
                this.ifraAttachments.Attributes["src"] = Request.ApplicationPath.TrimEnd('/') + "/Common/Pages/Attachments.aspx?AttachmentType=" + attachmentsType + "&Guid=" + this.txtTemplateGuid.Value;
            }
            else
            {
                HandlePostBack();
            }
        }

        /// <summary>
        /// Runs from Page_Load on every postback, including those raised by the mapping grid or the
        /// route list, so the session template always reflects the current form. Empty assignee and
        /// group hidden fields become identifier-0 entities. Hidden fields and dropdown values that
        /// are not numeric make int.Parse throw.
        /// </summary>
        private void HandlePostBack()
        {
            this.CurrentChangeTemplate.Name = uxTextBox_Name.Text.Trim();
            this.CurrentChangeTemplate.Category = new Category(uxCategorySelect.CategoryID);
            this.CurrentChangeTemplate.DisplayCallScript = uxCheckBox_DisplayCallScript.Checked;
            this.CurrentChangeTemplate.Reason = uxTextBox_Reason.Text.Trim();
            this.CurrentChangeTemplate.Description = uxEditor_Description.Html;
            this.CurrentChangeTemplate.Results = uxEditor_Results.Html;
            if (SysConfig.Global.EUDEnabled)
            {
                this.CurrentChangeTemplate.Header = uxEditor_Header.Html;
                this.CurrentChangeTemplate.Footer = uxEditor_Footer.Html;
            }
            // The radio index is cast straight to the enum, so the list items must be in enum
            // order; LoadAssigneeFields does the reverse cast.
            this.CurrentChangeTemplate.DefaultAssigneeOption = (DefaultAssignee)uxRadioButtonList_DefaultAssignee.SelectedIndex;
            this.CurrentChangeTemplate.Assignee = string.IsNullOrEmpty(uxHiddenField_DefaultAssignee.Value) ? new SupportRepresentative(0) : new SupportRepresentative(int.Parse(uxHiddenField_DefaultAssignee.Value));
            this.CurrentChangeTemplate.AssigneeGroup = string.IsNullOrEmpty(uxHiddenField_DefaultGroupId.Value) ? new Group(0) : new Group(int.Parse(uxHiddenField_DefaultGroupId.Value));
            this.CurrentChangeTemplate.DefaultStatus = new ChangeStatus(this.uxStatusList_DefaultStatus.SelectedChangeStatus.Identifier);
            this.CurrentChangeTemplate.DefaultChangeType = new CustomChangeType(this.uxChangeList_DefaultChangeType.SelectedCustomChangeType.Identifier);
            this.CurrentChangeTemplate.DefaultMapping = new UrgencyImpactMapping(int.Parse(this.uxHiddenField_DefaultMapping.Value));
            // Index 0 means yes for these three lists; LoadFieldValues writes 0 for true and 1 for
            // false.
            this.CurrentChangeTemplate.AvailableToCustomers = (0 == this.uxRadioButtonList_AvailableToEndUsers.SelectedIndex);
            this.CurrentChangeTemplate.AvailableToReps = (0 == this.uxRadioButtonList_AvailableToReps.SelectedIndex);
            this.CurrentChangeTemplate.AppendText = (0 == this.uxRadioButtonList_AppendText.SelectedIndex);
            // A value of "0" comes from the "None" item that LoadSLAs inserts at the top.
            this.CurrentChangeTemplate.ServiceLevelAgreement = new ServiceLevelAgreement(int.Parse(this.uxDropDownList_CustomSLA.SelectedValue));

            // A blank box is stored as 0, and LoadFieldValues leaves the box blank for 0. Both a
            // blank box and a typed "0" therefore show as blank when the template is reopened.
            if (!String.IsNullOrEmpty(this.uxTextBox_DueDate.Text))
            {
                this.CurrentChangeTemplate.DefaultDueInterval = int.Parse(this.uxTextBox_DueDate.Text);
            }
            else
            {
                this.CurrentChangeTemplate.DefaultDueInterval = 0;
            }

            if (!String.IsNullOrEmpty(this.uxTextBox_ReviewDate.Text))
            {
                this.CurrentChangeTemplate.DefaultReviewInterval = int.Parse(this.uxTextBox_ReviewDate.Text);
            }
            else
            {
                this.CurrentChangeTemplate.DefaultReviewInterval = 0;
            }

            if (!String.IsNullOrEmpty(this.uxTextBox_ScheduleDate.Text))
            {
                this.CurrentChangeTemplate.DefaultScheduledImplementationInterval = int.Parse(this.uxTextBox_ScheduleDate.Text);
            }
            else
            {
                this.CurrentChangeTemplate.DefaultScheduledImplementationInterval = 0;
            }

            // "-1" stands for no route method; any other item value is parsed as the enum's
            // integer value.
            if ("-1" == this.rbRouteMethod.SelectedValue)
            {
                this.CurrentChangeTemplate.RouteMethod = IncidentRouteMethod.Null;
            }
            else
            {
                this.CurrentChangeTemplate.RouteMethod = (IncidentRouteMethod)int.Parse(this.rbRouteMethod.SelectedValue);
            }
        }

        /// <summary>
        /// Finishes the edits HandlePostBack has already copied, validates the route key, then
        /// saves and leaves the page.
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            try
            {
                this.CurrentChangeTemplate.Guid = new Guid(this.txtTemplateGuid.Value);
                // Only assignee option 2 keeps a specific representative and group; every other
                // option clears both to identifier 0 before saving.
                if (this.uxRadioButtonList_DefaultAssignee.SelectedIndex != 2)
                {
                    this.CurrentChangeTemplate.Assignee = new SupportRepresentative(0);
                    this.CurrentChangeTemplate.AssigneeGroup = new Group(0);
                }
                int routeKeyId;
                // Route indexes 2, 3 and 5 need a group or location. The "Select..." placeholder
                // has a non-numeric value, so TryParse fails for it. Example: Group routing (index
                // 2) with the dropdown still on "Select..." raises the alert and returns without
                // saving.
                if ((2 == this.rbRouteMethod.SelectedIndex || 3 == this.rbRouteMethod.SelectedIndex || 5 == this.rbRouteMethod.SelectedIndex) && !int.TryParse(this.ddlSelectKey.SelectedValue, out routeKeyId))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "selectKeyJS", "alert('Please select a group or location for the route method.');", true);
                    return;
                }
                // Index 2 stores the key as a group; indexes 3 and 5 store it as a location,
                // matching the labels HandleRouteMethodChange shows.
                if (2 == this.rbRouteMethod.SelectedIndex)
                {
                    this.CurrentChangeTemplate.LoadBalancedRouteGroup = new Group(int.Parse(ddlSelectKey.SelectedValue));
                }
                else if (3 == this.rbRouteMethod.SelectedIndex || 5 == this.rbRouteMethod.SelectedIndex)
                {
                    this.CurrentChangeTemplate.LoadBalancedRouteLocation = new Location(int.Parse(this.ddlSelectKey.SelectedValue));
                }
                ChangeTemplateService.Save(this.CurrentChangeTemplate);
                Response.Redirect("../ViewConfigDocuments.aspx?menuid=changeTemplates");
            }
            catch (DuplicateEntryException dee)
            {
                // The duplicate name is JavaScript-encoded so that quotes in it cannot break the
                // alert script; the page stays open with its session copy intact.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", string.Format("alert('A change template with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(dee.Parameters.Get("Name")))), true);
            }
        }

        /// <summary>
        /// A constraint failure from Delete keeps the user on the page with an alert instead of
        /// redirecting.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeTemplateService.Delete(this.CurrentChangeTemplate);
                Response.Redirect("../ViewConfigDocuments.aspx?menuid=changeTemplates");
            }
            catch (FenvoliaConstraintException)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');", true);
            }
        }

        /// <summary>
        /// Copies the session template into the controls. It must run after LoadCustomStatuses,
        /// LoadChangeTypes and LoadSLAs, because it selects values within the lists they bind.
        /// </summary>
        private void LoadFieldValues()
        {
            this.uxTextBox_Name.Text = this.CurrentChangeTemplate.Name;
            this.uxTextBox_Reason.Text = this.CurrentChangeTemplate.Reason;
            this.uxEditor_Description.Html = this.CurrentChangeTemplate.Description;
            this.uxEditor_Results.Html = this.CurrentChangeTemplate.Results;
            if (SysConfig.Global.EUDEnabled)
            {
                // Header and footer overwrite the editors only when they hold text, so an empty
                // value leaves the editor with whatever content it starts with.
                if (!string.IsNullOrEmpty(this.CurrentChangeTemplate.Header)) this.uxEditor_Header.Html = this.CurrentChangeTemplate.Header;
                if (!string.IsNullOrEmpty(this.CurrentChangeTemplate.Footer)) this.uxEditor_Footer.Html = this.CurrentChangeTemplate.Footer;
            }

            this.LoadCategoryFields();

            this.LoadAssigneeFields();
            // Reusing the template's own GUID keeps the attachments frame and Save tied to the
            // attachments already stored for this template.
            this.txtTemplateGuid.Value = this.CurrentChangeTemplate.Guid.ToString();

            this.uxStatusList_DefaultStatus.SelectedChangeStatus = this.CurrentChangeTemplate.DefaultStatus;
            this.uxChangeList_DefaultChangeType.SelectedCustomChangeType = this.CurrentChangeTemplate.DefaultChangeType;

            this.UpdateDefaultMappingLabels(this.CurrentChangeTemplate.DefaultMapping);
            this.uxHiddenField_DefaultMapping.Value = this.CurrentChangeTemplate.DefaultMapping.Identifier.ToString();

            this.uxRadioButtonList_AvailableToEndUsers.SelectedIndex = (this.CurrentChangeTemplate.AvailableToCustomers ? 0 : 1);
            this.uxRadioButtonList_AvailableToReps.SelectedIndex = (this.CurrentChangeTemplate.AvailableToReps ? 0 : 1);
            this.uxRadioButtonList_AppendText.SelectedIndex = (this.CurrentChangeTemplate.AppendText ? 0 : 1);

            if (0 != this.CurrentChangeTemplate.DefaultDueInterval)
            {
                this.uxTextBox_DueDate.Text = this.CurrentChangeTemplate.DefaultDueInterval.ToString();
            }

            if (0 != this.CurrentChangeTemplate.DefaultReviewInterval)
            {
                this.uxTextBox_ReviewDate.Text = this.CurrentChangeTemplate.DefaultReviewInterval.ToString();
            }

            if (0 != this.CurrentChangeTemplate.DefaultScheduledImplementationInterval)
            {
                this.uxTextBox_ScheduleDate.Text = this.CurrentChangeTemplate.DefaultScheduledImplementationInterval.ToString();
            }

            // If the template's SLA is not among the bound agreements, an item is added from the
            // name loaded with the template so the saved choice can still be shown and re-saved.
            ListItem listItem = this.uxDropDownList_CustomSLA.Items.FindByValue(this.CurrentChangeTemplate.ServiceLevelAgreement.Identifier.ToString());

            if (null == listItem)
            {
                listItem = new ListItem(this.CurrentChangeTemplate.ServiceLevelAgreement.Name, this.CurrentChangeTemplate.ServiceLevelAgreement.Identifier.ToString());
                this.uxDropDownList_CustomSLA.Items.Add(listItem);
            }

            // ClearSelection runs first because a DropDownList does not allow more than one
            // selected item, and binding has already selected one.
            this.uxDropDownList_CustomSLA.ClearSelection();
            listItem.Selected = true;

            // Maps the route method to a radio index: Null→0, ByName→1, ByGroup→2, ByLocation→3,
            // BySkill→4, ByLocationBySkill→5. The group and location cases also load the key
            // dropdown and preselect the stored key.
            if (CurrentChangeTemplate.RouteMethod == IncidentRouteMethod.Null)
            {
                rbRouteMethod.SelectedIndex = 0;
            }
            else if (CurrentChangeTemplate.RouteMethod == IncidentRouteMethod.ByName)
            {
                rbRouteMethod.SelectedIndex = 1;
            }
            else if (CurrentChangeTemplate.RouteMethod == IncidentRouteMethod.ByGroup)
            {
                lblSelectKey.Text = "Group:";
                rbRouteMethod.SelectedIndex = 2;
                LoadGroupList();
                SetSelectedListItem(ddlSelectKey, CurrentChangeTemplate.LoadBalancedRouteGroup.Identifier.ToString());
            }
            else if (CurrentChangeTemplate.RouteMethod == IncidentRouteMethod.ByLocation)
            {
                lblSelectKey.Text = "Default Location:";
                rbRouteMethod.SelectedIndex = 3;
                LoadLocationList();
                SetSelectedListItem(ddlSelectKey, CurrentChangeTemplate.LoadBalancedRouteLocation.Identifier.ToString());
            }
            else if (CurrentChangeTemplate.RouteMethod == IncidentRouteMethod.BySkill)
            {
                if (!SysConfig.Incident.Categories.Enabled)
                {
                    rbRouteMethod.SelectedIndex = 0;
                }
                else
                {
                    rbRouteMethod.SelectedIndex = 4;
                }
            }
            else if (CurrentChangeTemplate.RouteMethod == IncidentRouteMethod.ByLocationBySkill)
            {
                if (!SysConfig.Incident.Categories.Enabled)
                {
                    rbRouteMethod.SelectedIndex = 0;
                }
                else
                {
                    lblSelectKey.Text = "Default Location:";
                    rbRouteMethod.SelectedIndex = 5;
                    LoadLocationList();
                    SetSelectedListItem(ddlSelectKey, CurrentChangeTemplate.LoadBalancedRouteLocation.Identifier.ToString());
                }
            }
        }

        /// <summary>
        /// Deselects the current item (after a list load this is "Select...") before selecting the
        /// match. If no item has the value, none is selected and the dropdown shows its first item.
        /// </summary>
        private void SetSelectedListItem(ListControl control, string itemValueToSelect)
        {
            ListItem selectedItem = control.Items.FindByValue(itemValueToSelect);
            control.SelectedItem.Selected = false;

            if (null != selectedItem)
            {
                selectedItem.Selected = true;
            }
        }

        /// <summary>
        /// Restores the assignee option, the label of the chosen representative and group, and the
        /// two hidden fields from the session template. It is also re-run after route and mapping
        /// changes. The hidden fields are always written, with 0 when no assignee is set, so
        /// HandlePostBack can parse them back.
        /// </summary>
        private void LoadAssigneeFields()
        {
            this.uxRadioButtonList_DefaultAssignee.SelectedIndex = (int)this.CurrentChangeTemplate.DefaultAssigneeOption;
            if (!this.CurrentChangeTemplate.Assignee.IsNew)
            {
                // Two narrow load spans fetch only the representative's display name and the
                // group's name for the label, for example "Rep - Group".
                SupportRepresentativeLoadSpan rep_ls = new SupportRepresentativeLoadSpan(false);
                rep_ls.DisplayName.Load = true;
                GroupLoadSpan grp_ls = new GroupLoadSpan(false);
                grp_ls.Name.Load = true;
                SupportRepresentative rep = SupportRepresentativeService.Get(this.CurrentChangeTemplate.Assignee.Identifier, rep_ls);
                Group g = GroupService.Get(this.CurrentChangeTemplate.AssigneeGroup.Identifier, grp_ls);

                this.uxPlaceHolder_SelectAssignee.Visible = true;
                this.uxLabel_SelectAssignee.Text = string.Format("{0} - {1}", rep.DisplayName, g.Name);
            }
            this.uxHiddenField_DefaultAssignee.Value = this.CurrentChangeTemplate.Assignee.Identifier.ToString();
            this.uxHiddenField_DefaultGroupId.Value = this.CurrentChangeTemplate.AssigneeGroup.Identifier.ToString();
        }

        /// <summary>
        /// Shows the DisplayCallScript option only when the selected category or one of its
        /// ancestors has a call script. Example: a category without a script whose parent has one
        /// sets callScriptPresent on the second pass. The loop stops when a script is found or when
        /// the current category reports IsNew. When a parent is new, a fresh Category takes the
        /// current one's place for that test.
        /// </summary>
        private void LoadCategoryFields()
        {
            if (!this.CurrentChangeTemplate.Category.IsNew)
            {
                this.uxCategorySelect.CategoryID = this.CurrentChangeTemplate.Category.Identifier;
                this.uxCheckBox_DisplayCallScript.Checked = this.CurrentChangeTemplate.DisplayCallScript;
                
                CategoryLoadSpan ls = new CategoryLoadSpan(false);
                ls.CallScript.Load = true;
                ls.Parent.Load = true;

                Category category = CategoryService.Get(this.CurrentChangeTemplate.Category.Identifier, ls);
                bool callScriptPresent = false;

                while (!category.IsNew)
                {
                    if (category.CallScript.Length > 0)
                    {
                        callScriptPresent = true;
                        break;
                    }

                    category.LoadSpan.Parent.Load = true;

                    if (!category.Parent.IsNew)
                    {
                        category = CategoryService.Get(category.Parent.Identifier, ls);
                    }
                    else
                    {
                        category = new Category();
                    }
                }

                this.uxDiv_CallScriptOption.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, callScriptPresent ? "" : "none");
            }
        }

        /// <summary>
        /// Binds every custom change type and preselects the system default; LoadFieldValues
        /// overrides the selection for an existing template.
        /// </summary>
        private void LoadChangeTypes()
        {
            CustomChangeTypeLoadSpan loadSpan = new CustomChangeTypeLoadSpan(false);
            loadSpan.Label.Load = true;
            loadSpan.Type.Load = true;

            this.uxChangeList_DefaultChangeType.DataSource = CustomChangeTypeCollectionService.Get(loadSpan);
            this.uxChangeList_DefaultChangeType.DataBind();
            this.uxChangeList_DefaultChangeType.SelectedCustomChangeType = SysConfig.Change.DefaultChangeType;
        }

        /// <summary>
        /// Binds every agreement by name and identifier, then inserts "None" with value "0" at the
        /// top after binding so it is listed first.
        /// </summary>
        private void LoadSLAs()
        {
            ServiceLevelAgreementLoadSpan ls = new ServiceLevelAgreementLoadSpan(false);
            ls.Name.Load = true;

            this.uxDropDownList_CustomSLA.DataSource = ServiceLevelAgreementCollectionService.Get(ls);
            this.uxDropDownList_CustomSLA.DataTextField = "Name";
            this.uxDropDownList_CustomSLA.DataValueField = "Identifier";
            this.uxDropDownList_CustomSLA.DataBind();

            ListItem listItem = new ListItem("None", "0");
            this.uxDropDownList_CustomSLA.Items.Insert(0, listItem);
        }

        /// <summary>
        /// Binds every change status and preselects the system default, which LoadFieldValues
        /// replaces for an existing template.
        /// </summary>
        private void LoadCustomStatuses()
        {
            ChangeStatusLoadSpan ls = new ChangeStatusLoadSpan(false);
            ls.Label.Load = true;
            ls.Type.Load = true;

            this.uxStatusList_DefaultStatus.DataSource = ChangeStatusCollectionService.Get(ls);
            this.uxStatusList_DefaultStatus.DataBind();
            this.uxStatusList_DefaultStatus.SelectedChangeStatus = SysConfig.Change.DefaultStatus;
        }

        /// <summary>
        /// Swaps between the mapping grid and the normal form by flipping all five controls. The
        /// two views stay exclusive only while each control starts in the opposite state from its
        /// partner. uxButton_MappingCancel_Click flips them back.
        /// </summary>
        protected void uxLinkButton_DefaultMapping_Click(object sender, EventArgs e)
        {
            this.uxGridView_Mappings.Visible = !this.uxGridView_Mappings.Visible;
            this.uxDiv_GridViewWrapper.Visible = !this.uxDiv_GridViewWrapper.Visible;
            this.uxPlaceHolder_AdvancedOptions.Visible = !this.uxPlaceHolder_AdvancedOptions.Visible;
            this.uxPanel_Buttons.Visible = !this.uxPanel_Buttons.Visible;
            this.uxPanel_MappingsButtons.Visible = !this.uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// Priority is shown through PriorityLabel rather than a loaded name.
        /// </summary>
        private void UpdateDefaultMappingLabels(UrgencyImpactMapping mapping)
        {
            this.uxLabel_DefaultMappingImpactName.Text = mapping.Impact.Name;
            this.uxLabel_DefaultMappingUrgencyName.Text = mapping.Urgency.Name;
            this.uxLabel_DefaultMappingPriorityName.Text = mapping.PriorityLabel;
        }

        /// <summary>
        /// The command argument is the chosen mapping's identifier. HandlePostBack ran before this
        /// handler with the old hidden value, so the template's DefaultMapping changes only on the
        /// next postback, such as Save. The grid and the form panel are set explicitly here, while
        /// the button panels are flipped.
        /// </summary>
        protected void uxGridView_Mapping_Command(object sender, CommandEventArgs e)
        {
            UrgencyImpactMappingLoadSpan ls = new UrgencyImpactMappingLoadSpan(false);

            ls.Impact.Name.Load = true;
            ls.Urgency.Name.Load = true;
            ls.Priority.Load = true;

            this.UpdateDefaultMappingLabels(UrgencyImpactMappingService.Get(int.Parse(e.CommandArgument.ToString()), ls));
            this.uxHiddenField_DefaultMapping.Value = e.CommandArgument.ToString();
            this.uxGridView_Mappings.Visible = false;
            this.uxDiv_GridViewWrapper.Visible = false;
            this.uxPlaceHolder_AdvancedOptions.Visible = true;
            this.uxPanel_Buttons.Visible = !this.uxPanel_Buttons.Visible;
            this.uxPanel_MappingsButtons.Visible = !this.uxPanel_MappingsButtons.Visible;
            LoadCategoryFields();
            LoadAssigneeFields();
        }

        /// <summary>
        /// Fetches every mapping with its impact, urgency and priority names and hands the
        /// collection to the static select method below as its "mappings" argument.
        /// </summary>
        protected void uxObjectDataSource_Mappings_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            UrgencyImpactMappingLoadSpan urgencyImpactMappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
            urgencyImpactMappingLoadSpan.Impact.Name.Load = true;
            urgencyImpactMappingLoadSpan.Urgency.Name.Load = true;
            urgencyImpactMappingLoadSpan.Priority.Load = true;

            e.InputParameters.Add("mappings", UrgencyImpactMappingCollectionService.Get(urgencyImpactMappingLoadSpan));
        }

        /// <summary>
        /// Returns the collection passed in from the Selecting event, sorted by the grid's sort
        /// expression when one is given; otherwise the service's order is kept.
        /// </summary>
        public static UrgencyImpactMappingCollection uxObjectDataSource_Mappings_Select(UrgencyImpactMappingCollection mappings, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                mappings.Sort(sortExpression);
            }
            return mappings;
        }

        /// <summary>
        /// Reverses uxLinkButton_DefaultMapping_Click by flipping the same five controls, leaving
        /// the hidden mapping value unchanged.
        /// </summary>
        protected void uxButton_MappingCancel_Click(object sender, EventArgs e)
        {
            this.uxGridView_Mappings.Visible = !this.uxGridView_Mappings.Visible;
            this.uxDiv_GridViewWrapper.Visible = !this.uxDiv_GridViewWrapper.Visible;
            this.uxPlaceHolder_AdvancedOptions.Visible = !this.uxPlaceHolder_AdvancedOptions.Visible;
            this.uxPanel_Buttons.Visible = !this.uxPanel_Buttons.Visible;
            this.uxPanel_MappingsButtons.Visible = !this.uxPanel_MappingsButtons.Visible;
        }

        public void rbRouteMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.HandleRouteMethodChange();
        }

        /// <summary>
        /// Any option other than 2 resets the hidden assignee to "0". The picker is shown only for
        /// options other than 0 and 1. The session template's option is updated at once, so the
        /// change survives until Save.
        /// </summary>
        protected void uxRadioButtonList_DefaultAssignee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uxRadioButtonList_DefaultAssignee.SelectedIndex != 2)
            {
                this.uxHiddenField_DefaultAssignee.Value = "0";
            }

            this.CurrentChangeTemplate.DefaultAssigneeOption = (DefaultAssignee)this.uxRadioButtonList_DefaultAssignee.SelectedIndex;
            this.uxPlaceHolder_SelectAssignee.Visible = (
                uxRadioButtonList_DefaultAssignee.SelectedIndex != 0 &&
                uxRadioButtonList_DefaultAssignee.SelectedIndex != 1);
        }

        /// <summary>
        /// Group routing loads groups into the key dropdown, and both location methods load
        /// locations. Every other method empties and disables the dropdown. The assignee and
        /// category fields are then restored from the session template.
        /// </summary>
        private void HandleRouteMethodChange()
        {
            IncidentRouteMethod method = (IncidentRouteMethod)int.Parse(rbRouteMethod.SelectedValue);

            if (IncidentRouteMethod.ByGroup == method)
            {
                lblSelectKey.Text = "Group:";
                LoadGroupList();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
            }
            else if (
                IncidentRouteMethod.ByLocation == method ||
                IncidentRouteMethod.ByLocationBySkill == method)
            {
                lblSelectKey.Text = "Default Location:";
                LoadLocationList();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
            }
            else
            {
                ddlSelectKey.Items.Clear();
                lblSelectKey.Enabled = false;
                ddlSelectKey.Enabled = false;
            }
            LoadAssigneeFields();
            LoadCategoryFields();
        }

        /// <summary>
        /// Clears the list first so repeated calls do not append duplicates. Inserting "Select..."
        /// as a plain string gives it the same text as its value, which is what makes the
        /// int.TryParse check in Save fail for it. A null DataSet leaves the list empty.
        /// </summary>
        private void LoadGroupList()
        {
            ddlSelectKey.Items.Clear();

            IncidentRoutingService incidentRoutingService = new IncidentRoutingService(0);
            DataSet ds = incidentRoutingService.GetGroupsForRouting();

            if (ds != null)
            {
                ddlSelectKey.DataSource = ds;
                ddlSelectKey.DataTextField = "GROUP_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
                ddlSelectKey.Items.Insert(0, "Select...");
            }
        }

        /// <summary>
        /// Same pattern as LoadGroupList, bound to the LOCATION_NAME and ID columns of the routing
        /// locations.
        /// </summary>
        private void LoadLocationList()
        {
            ddlSelectKey.Items.Clear();

            IncidentRoutingService incidentRoutingService = new IncidentRoutingService(0);
            DataSet ds = incidentRoutingService.GetLocationsForRouting();

            if (ds != null)
            {
                ddlSelectKey.DataSource = ds;
                ddlSelectKey.DataTextField = "LOCATION_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
                ddlSelectKey.Items.Insert(0, "Select...");
            }
        }

        /// <summary>
        /// Replaces the template's category with one fetched along with its call script. It relies
        /// on the event's ShowCallScript flag instead of walking the parents as LoadCategoryFields
        /// does. When no script applies, the checkbox is also cleared so a hidden option cannot
        /// stay checked.
        /// </summary>
        protected void CategorySelection_ValueChanged(object sender, CategorySelectionChangedEventArgs e)
        {
            CategoryLoadSpan ls = new CategoryLoadSpan(false);
            ls.CallScript.Load = true;
            this.CurrentChangeTemplate.Category = CategoryService.Get(e.SelectedCategoryID, ls);
            bool callScriptPresent = e.ShowCallScript;
            this.uxDiv_CallScriptOption.Style["display"] = (callScriptPresent ? "" : "none");

            if (!callScriptPresent)
            {
                this.uxCheckBox_DisplayCallScript.Checked = callScriptPresent;
            }
        }
    }
}
