/*
 * Runs the configuration page that creates or edits one incident template. On the first request
 * the template is loaded by the ID query value, or created empty, and cached in a session
 * dictionary whose key is a GUID kept in view state, so each open copy of the page has its own
 * slot. Page_Load fills the lists and copies the template into the controls. On every postback,
 * HandlePostBack copies the controls back into the cached template before event handlers such as
 * Submit_OnClick save it. Saving re-evaluates the template's open incidents when its SLA changed,
 * and the routing, category, assignee and mapping handlers keep dependent controls in step.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Fenvolia.Common.userControls;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.Desktop.UserControls.Configuration;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
    /// <summary>
    /// Code-behind for the incident template editor. All state between requests lives in the
    /// session entry reached through SessionKey and in hidden fields, not in instance fields.
    /// </summary>
    public class IncidentTemplates : LicensedPageBase
    {
        #region Constants

        /// <summary>
        /// View state key under which the per-page GUID is stored. That GUID, not this constant, is
        /// what becomes the session key.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        #endregion

        #region Implementation properties

        /// <summary>
        /// Creates a GUID on first access and stores it in view state. Because view state travels
        /// with each postback, the same page copy keeps the same key. A second browser tab gets its
        /// own GUID, so two templates edited at once don't overwrite each other's session entry.
        /// </summary>
        private string SessionKey
        {
            get
            {
                if (!(ViewState[SESSION_KEY] is string))
                {
                    Guid key = Guid.NewGuid();

                    ViewState.Add(SESSION_KEY, key.ToString());
                }

                return (ViewState[SESSION_KEY] as string);
            }
        }

        /// <summary>
        /// Returns the ListDictionary stored in Session under SessionKey, creating and storing an
        /// empty one if none is there. The result is cached in _sessionItems, so Session is read at
        /// most once per request.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    if (Session[SessionKey] is ListDictionary)
                    {
                        _sessionItems = (Session[SessionKey] as ListDictionary);
                    }
                    else
                    {
                        _sessionItems = new ListDictionary();

                        Session[SessionKey] = _sessionItems;
                    }
                }

                return _sessionItems;
            }
        }

        /// <summary>
        /// The template being edited, shared by every handler on the page. The getter loads it once
        /// per request. The setter also writes it to the session dictionary so later postbacks see
        /// the change.
        /// </summary>
        private IncidentTemplate CurrentIncidentTemplate
        {
            get
            {
                // There are three cases. The first request loads or creates the template and
                // caches it. A postback reads the cached copy. A postback with no cached copy
                // means the session was lost, and the user is redirected to the error page with
                // the current URL encoded in the query.
                if (_currentIncidentTemplate == null)
                {
                    if (!Page.IsPostBack)
                    {
                        if (Request.QueryString["ID"] != null)
                        {
                            // The load span lists which related properties the service should fill
                            // in. These are the fields that LoadFieldValues and its helpers read
                            // to display assignee, mapping, SLA, statuses and category.
                            IncidentTemplateLoadSpan loadSpan = new IncidentTemplateLoadSpan(true);
                            loadSpan.Assignee.DisplayName.Load = true;
                            loadSpan.DefaultMapping.Impact.Name.Load = true;
                            loadSpan.DefaultMapping.Urgency.Name.Load = true;
                            loadSpan.DefaultMapping.Priority.Load = true;
                            loadSpan.ServiceLevelAgreement.Name.Load = true;
                            loadSpan.OpenStatus.Type.Load = true;
                            loadSpan.OpenStatus.Label.Load = true;
                            loadSpan.ClosedStatus.Type.Load = true;
                            loadSpan.ClosedStatus.Label.Load = true;
                            loadSpan.Category.CallScript.Load = true;
                            loadSpan.AssigneeGroup.Name.Load = true;

                            // int.Parse throws when the ID query value is not a number, so a
                            // malformed ID fails here instead of opening an empty template.
                            _currentIncidentTemplate = IncidentTemplateService.Get(int.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else
                        {
                            _currentIncidentTemplate = new IncidentTemplate();
                        }

                        // Caching on the first request is what lets the postback branch below find
                        // the template again.
                        SessionItems["CurrentIncidentTemplate"] = _currentIncidentTemplate;
                    }
                    else if (SessionItems["CurrentIncidentTemplate"] is IncidentTemplate)
                    {
                        _currentIncidentTemplate = (SessionItems["CurrentIncidentTemplate"] as IncidentTemplate);
                    }
                    else
                    {
                        // The session expired
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }

                return _currentIncidentTemplate;
            }
            set
            {
                _currentIncidentTemplate = value;

                SessionItems["CurrentIncidentTemplate"] = _currentIncidentTemplate;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Page_Load runs before control event handlers, so on a postback the template already
        /// holds the posted values when Submit_OnClick or another handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers the page's client script on every request, postbacks included.
            ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(ResolveUrl("IncidentTemplates.aspx.js")));

            if (Page.IsPostBack)
            {
                // The assignee label is restored from the hidden display field, which carries the
                // "name - group" text across postbacks.
                lblDefaultAssigneeValue.Text = txtDefaultAssigneeDisplay.Value;
                HandlePostBack();
            }
            else
            {
                // The two skill-based route options are appended only when categories are enabled.
                // They become list indices 4 and 5, which LoadFieldValues relies on when it
                // selects a route method.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    rbRouteMethod.Items.Add(new ListItem("By Skill", IncidentRouteMethod.BySkill.ToString()));
                    rbRouteMethod.Items.Add(new ListItem("By Location By Skill", IncidentRouteMethod.ByLocationBySkill.ToString()));
                }


                // Both lists must be filled before the new or edit branch below, because that
                // branch selects items in them.
                LoadSLATypes();

                LoadDefaultIncidentStatuses();

                if (CurrentIncidentTemplate.IsNew)
                {
                    //If this is a new template, we do default values

                    txtDaysToFollowup.Text = SysConfig.Incident.Followup.Days.ToString();

                    // ddlPriority.SelectedIndex takes the enum's integer value directly. This
                    // assumes the priority items are listed in enum order, for example value 2
                    // selects the third item.
                    ddlDefaultOpenIncidentStatus.SelectedIncidentStatus = SysConfig.Incident.Features.DefaultIncidentStatus;
                    ddlPriority.SelectedIndex = (int)SysConfig.Incident.Features.DefaultPriority;

                    uxMappingSelect_DefaultMapping.SelectedMapping = SysConfig.Incident.Features.DefaultMapping;
                    UpdateDefaultMappingLabels(uxMappingSelect_DefaultMapping.SelectedMapping);

                    // A new template has no assignee, so the clear link starts hidden.
                    lbClearAssignee.Style[HtmlTextWriterStyle.Display] = "none";

                    if (!SysConfig.Global.EUDEnabled)
                    {
                        uxPageViewFormat.Visible = false;
                        uxRadTabStrip.Tabs[2].Visible = false;
                    }
                }
                else
                {
                    //If this is an edit, we get the field values from the database
                    LoadFieldValues();
                    // Deletion is offered only for a template that already exists.
                    btnDeleteEntry.Visible = true;
                }

                if (!SysConfig.Incident.Categories.Enabled)
                {
                    trCategorization.Visible = false;
                    trCategoryCallScript.Visible = false;
                }

                if (!SysConfig.Incident.Followup.Enabled)
                {
                    trDaysToFollowup.Visible = trEnableFollowup.Visible = false;
                }

                //
                // Hide controls if EUD is disabled.
                //
                if (!SysConfig.Global.EUDEnabled)
                {
                    trAvailableToEndUsers.Visible = false;
                    uxPageViewFormat.Visible = false;
                    uxRadTabStrip.Tabs[2].Visible = false;
                }

                // Hide/Show the short description - as well as set validation to required
                uxPlaceHolder_ShortDescription.Visible = SysConfig.Incident.Features.ShortDescriptionEnabled;
                // bool.ToString yields "True" or "False". Lowercasing stores "true" or "false" in
                // the hidden field.
                uxHiddenField_ShortDescriptionRequired.Value = SysConfig.Incident.Features.ShortDescriptionRequired.ToString().ToLower();
                // With short descriptions enabled the label reads "Append Short
                // Description/Description/Resolution to Existing Text:". Otherwise it reads
                // "Append Description/Resolution to Existing Text:".
                uxLabel_AppendText.Text = String.Format("Append {0}Description/Resolution to Existing Text:", SysConfig.Incident.Features.ShortDescriptionEnabled ? "Short Description/" : String.Empty);

                // Show/Hide the label and text box for the email mapping (based on this feature key)
                uxTableRow_DefaultEmailMapping.Visible = SysConfig.Incident.Features.MappingEnabled;
                // and the regular priority drop down - will be "out" of mapping in that case
                uxTableRow_DefaultPriority.Visible = !SysConfig.Incident.Features.MappingEnabled;

                // An edited template already had its own GUID written here by LoadFieldValues.
                // Only a new template gets a fresh one, and Submit_OnClick later stores it as the
                // template's Guid.
                if (String.IsNullOrEmpty(txtTemplateGuid.Value))
                    txtTemplateGuid.Value = Guid.NewGuid().ToString();

                // The attachments frame is keyed by the template GUID rather than the database ID,
                // so attachments can be added before a new template has been saved.
                int attachmentType = (int)Fenvolia.cSupport.Web.AttachmentTypes.IncidentTemplate;
                string attachmentTypeCode = attachmentType.ToString();
                // TrimEnd avoids a double slash. An application path of "/" becomes "" and the URL
                // starts "/Common/Pages/...", while "/app" gives "/app/Common/Pages/...".
                ifraAttachments.Attributes["src"] = Request.ApplicationPath.TrimEnd('/') + "/Common/Pages/Attachments.aspx?AttachmentType=" + attachmentTypeCode + "&Guid=" + txtTemplateGuid.Value;
            }
        }

        /// <summary>
        /// Copies every editable control into CurrentIncidentTemplate on each postback. The entity
        /// in session therefore always reflects the latest form state, even when the postback came
        /// from a control other than Submit.
        /// </summary>
        private void HandlePostBack()
        {
            CurrentIncidentTemplate.Category = new Category(uxCategorySelect.CategoryID);

            // int.Parse requires both hidden ID fields to hold integers. LoadAssigneeFields writes
            // them from the template's identifiers.
            CurrentIncidentTemplate.Assignee = new SupportRepresentative(int.Parse(txtAssigneeID.Value));
            CurrentIncidentTemplate.AssigneeGroup = new Group(int.Parse(txtAssigneeGroupID.Value));

            //
            // Only update these values if EUD is enabled.
            //
            if (SysConfig.Global.EUDEnabled)
            {
                // When EUD is off the editors are hidden, so the stored header and footer are left
                // as they were.
                CurrentIncidentTemplate.Header = uxEditor_Header.Html;
                CurrentIncidentTemplate.Footer = uxEditor_Footer.Html;
            }

            CurrentIncidentTemplate.Name = txtTemplateName.Text.Trim();
            CurrentIncidentTemplate.DisplayCallScript = uxCheckBox_DisplayCallScript.Checked;
            CurrentIncidentTemplate.IssueDescription = gwieIssueDescription.Html;
            CurrentIncidentTemplate.IssueResolution = gwieIssueResolution.Html;
            CurrentIncidentTemplate.ShortDescription = uxTextBox_ShortDescription.Text.Trim();

            CurrentIncidentTemplate.OpenStatus = ddlDefaultOpenIncidentStatus.SelectedIncidentStatus;
            CurrentIncidentTemplate.ClosedStatus = ddlDefaultClosedIncidentStatus.SelectedIncidentStatus;

            // The priority item's value is parsed and cast to the enum, so item values must be
            // valid IncidentPriority integers.
            CurrentIncidentTemplate.Priority = (IncidentPriority)int.Parse(ddlPriority.SelectedItem.Value);
            CurrentIncidentTemplate.DefaultMapping = uxMappingSelect_DefaultMapping.SelectedMapping;

            // Index 0 of the radio list means "yes", matching how LoadFieldValues maps true to 0.
            // Follow-up is always false when the feature is disabled, whatever the list shows.
            CurrentIncidentTemplate.FollowupEnabled = SysConfig.Incident.Followup.Enabled && uxRadioButtonList_EnableFollowup.SelectedIndex == 0;

            if (CurrentIncidentTemplate.FollowupEnabled)
            {
                try
                {
                    // Input that doesn't parse falls back to 0. For example "abc" or an empty box
                    // stores 0 days.
                    CurrentIncidentTemplate.DaysToFollowup = int.Parse(txtDaysToFollowup.Text);
                }
                catch
                {
                    CurrentIncidentTemplate.DaysToFollowup = 0;
                }
            }
            else
            {
                CurrentIncidentTemplate.DaysToFollowup = 0;
            }

            //
            // Only update this value if EUD is enabled - otherwise hard code it to false.
            //
            if (SysConfig.Global.EUDEnabled)
            {
                // Index 0 means "yes" here and for the radio lists below, matching the 0/1 mapping
                // in LoadFieldValues.
                CurrentIncidentTemplate.AvailableToCustomers = rbAvailableToEndUsers.SelectedIndex == 0;
            }
            else
            {
                CurrentIncidentTemplate.AvailableToCustomers = false;
            }

            CurrentIncidentTemplate.AppendText = uxRadioButtonList_AppendText.SelectedIndex == 0;
            CurrentIncidentTemplate.AvailableToReps = rbAvailableToSupportReps.SelectedIndex == 0;
            CurrentIncidentTemplate.AutoClose = rbAutoClose.SelectedIndex == 0;
            CurrentIncidentTemplate.AutoRecordTime = rbAutoRecordTime.SelectedIndex == 0;
            // An empty box leaves the template's previous hours or minutes unchanged rather than
            // resetting them. Non-numeric text makes int.Parse throw.
            if (txtTimeWorkedHr.Text != "")
            {
                CurrentIncidentTemplate.TimeWorkedHours = int.Parse(txtTimeWorkedHr.Text);
            }
            if (txtTimeWorkedMinutes.Text != "")
            {
                CurrentIncidentTemplate.TimeWorkedMinutes = int.Parse(txtTimeWorkedMinutes.Text);
            }
            try
            {
                // The "None" item has value "0", so choosing it stores an SLA with identifier 0.
                // If parsing fails, the exception is swallowed and the previous SLA stays on the
                // template.
                CurrentIncidentTemplate.ServiceLevelAgreement = new ServiceLevelAgreement(int.Parse(ddlSLAType.SelectedValue));
            }
            catch { }
        }

        /// <summary>
        /// Copies the stored template into the controls when an existing template is opened. It
        /// must run after the SLA and status lists are bound, because it selects items in them.
        /// </summary>
        private void LoadFieldValues()
        {
            txtID.Value = CurrentIncidentTemplate.Identifier.ToString();
            txtTemplateName.Text = CurrentIncidentTemplate.Name;

            gwieIssueDescription.Html = CurrentIncidentTemplate.IssueDescription;
            gwieIssueResolution.Html = CurrentIncidentTemplate.IssueResolution;

            txtTemplateGuid.Value = CurrentIncidentTemplate.Guid.ToString();

            //
            // Only update these controls if EUD is enabled.
            //
            if (SysConfig.Global.EUDEnabled)
            {
                // Empty header or footer values leave the editors with their markup defaults.
                if (!String.IsNullOrEmpty(CurrentIncidentTemplate.Header))
                {
                    uxEditor_Header.Html = CurrentIncidentTemplate.Header;
                }

                if (!String.IsNullOrEmpty(CurrentIncidentTemplate.Footer))
                {
                    uxEditor_Footer.Html = CurrentIncidentTemplate.Footer;
                }
            }

            if (SysConfig.Incident.Features.ShortDescriptionEnabled)
            {
                uxTextBox_ShortDescription.Text = CurrentIncidentTemplate.ShortDescription;
            }

            LoadCategoryFields();

            LoadAssigneeFields();

            // A status that is still new has no stored identity, so the dropdown keeps its first
            // bound item.
            if (!CurrentIncidentTemplate.OpenStatus.IsNew)
            {
                ddlDefaultOpenIncidentStatus.SelectedIncidentStatus = CurrentIncidentTemplate.OpenStatus;
            }

            if (!CurrentIncidentTemplate.ClosedStatus.IsNew)
            {
                ddlDefaultClosedIncidentStatus.SelectedIncidentStatus = CurrentIncidentTemplate.ClosedStatus;
            }

            // As with defaults in Page_Load, the priority enum value is used as the list index.
            ddlPriority.SelectedIndex = (int)CurrentIncidentTemplate.Priority;
            txtDaysToFollowup.Text = CurrentIncidentTemplate.DaysToFollowup.ToString();
            uxRadioButtonList_EnableFollowup.SelectedIndex = CurrentIncidentTemplate.FollowupEnabled ? 0 : 1;

            uxMappingSelect_DefaultMapping.SelectedMapping = CurrentIncidentTemplate.DefaultMapping;
            UpdateDefaultMappingLabels(uxMappingSelect_DefaultMapping.SelectedMapping);

            uxRadioButtonList_AppendText.SelectedIndex = CurrentIncidentTemplate.AppendText ? 0 : 1;

            rbAvailableToEndUsers.SelectedIndex = CurrentIncidentTemplate.AvailableToCustomers ? 0 : 1;
            rbAvailableToSupportReps.SelectedIndex = CurrentIncidentTemplate.AvailableToReps ? 0 : 1;
            rbAutoClose.SelectedIndex = CurrentIncidentTemplate.AutoClose ? 0 : 1;
            rbAutoRecordTime.SelectedIndex = CurrentIncidentTemplate.AutoRecordTime ? 0 : 1;
            txtTimeWorkedHr.Text = CurrentIncidentTemplate.TimeWorkedHours.ToString();
            txtTimeWorkedMinutes.Text = CurrentIncidentTemplate.TimeWorkedMinutes.ToString();

			// Select the Service Level type
			string value = CurrentIncidentTemplate.ServiceLevelAgreement.Identifier.ToString();
			// The SLA list shows only what GetAllSLAsForDisplay(false) returned. A template whose
			// SLA is not in that list would otherwise show a different selection and, on save,
			// appear to have changed SLA.
			ListItem lItem = ddlSLAType.Items.FindByValue(value);
			if (lItem == null)
			{
				// If it does not exist in the list then add it here
				if (value != "")
				{
					// Fetches the missing SLA by ID, appends it, and selects it as the last item.
					// If the query returns no rows, nothing is added and the current selection
					// stays.
					Fenvolia.cSupport.Data.Proxy.SLAProxyService oSLAProxy = new Fenvolia.cSupport.Data.Proxy.SLAProxyService();
					try
					{
						DataSet ds = oSLAProxy.GetSLAByID(value);

						if (ds.Tables[0].Rows.Count > 0)
						{
							DataRow dr = ds.Tables[0].Rows[0];

							ddlSLAType.Items.Add(new ListItem(dr["SLA_NAME"].ToString(), dr["ID"].ToString()));
							ddlSLAType.SelectedIndex = ddlSLAType.Items.Count - 1;
						}
					}
					finally
					{
						// The proxy is disposed even when the lookup throws. The exception itself
						// still propagates.
						oSLAProxy.Dispose();
					}
				}
			}
			else
			{
				// The matching item is already in the list, so it is simply marked selected.
				lItem.Selected = true;
			}

			// Select the Routing option

			IncidentRouteMethod routesBy = CurrentIncidentTemplate.RouteMethod;

            // Both identifiers are read up front, but only the branch for the template's route
            // method uses one of them.
            string grpID = CurrentIncidentTemplate.LoadBalancedRouteGroup.Identifier.ToString();
            string locID = CurrentIncidentTemplate.LoadBalancedRouteLocation.Identifier.ToString();

            // Route methods map to fixed radio list positions: Null 0, ByName 1, ByGroup 2,
            // ByLocation 3, BySkill 4, ByLocationBySkill 5. Group and location methods also fill
            // ddlSelectKey and select the stored key.
            if (routesBy == IncidentRouteMethod.Null)
            {
                rbRouteMethod.SelectedIndex = 0;
            }
            else if (routesBy == IncidentRouteMethod.ByName)
            {
                rbRouteMethod.SelectedIndex = 1;
            }
            else if (routesBy == IncidentRouteMethod.ByGroup)
            {
                lblSelectKey.Text = "Group:";
                rbRouteMethod.SelectedIndex = 2;
                LoadGroupList();
                SetSelectedListItem(ddlSelectKey, grpID);
            }
            else if (routesBy == IncidentRouteMethod.ByLocation)
            {
                lblSelectKey.Text = "Default Location:";
                rbRouteMethod.SelectedIndex = 3;
                LoadLocationList();
                SetSelectedListItem(ddlSelectKey, locID);
            }
            else if (routesBy == IncidentRouteMethod.BySkill)
            {
                // Without categories the skill options were never added in Page_Load, so a
                // skill-based template shows as index 0 instead.
                if (!SysConfig.Incident.Categories.Enabled)
                {
                    rbRouteMethod.SelectedIndex = 0;
                }
                else
                {
                    rbRouteMethod.SelectedIndex = 4;
                }
            }
            else if (routesBy == IncidentRouteMethod.ByLocationBySkill)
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
                    SetSelectedListItem(ddlSelectKey, locID);
                }
            }

            // Records the SLA as loaded, after any missing item was added. Submit_OnClick compares
            // against it to decide whether open incidents need re-evaluation.
            originalSlaId.Value = ddlSLAType.SelectedValue.ToString();
        }

        /// <summary>
        /// Shows the stored category and decides whether the call script option is visible. The
        /// option is shown when the category or any of its ancestors has a non-empty call script.
        /// </summary>
        private void LoadCategoryFields()
        {
            if (!CurrentIncidentTemplate.Category.IsNew)
            {
                uxCategorySelect.CategoryID = CurrentIncidentTemplate.Category.Identifier;

                uxCheckBox_DisplayCallScript.Checked = CurrentIncidentTemplate.DisplayCallScript;

                CategoryLoadSpan categoryLoadSpan = new CategoryLoadSpan(false);
                categoryLoadSpan.CallScript.Load = true;
                categoryLoadSpan.Parent.Load = true;

                // Each level is fetched with its call script and parent. The loop walks upward and
                // stops at the first script it finds or after the root.
                Fenvolia.cSupport.Entities.Category currentLevel = CategoryService.Get(CurrentIncidentTemplate.Category.Identifier, categoryLoadSpan);

                bool showCallScript = false;

                // Check for a call script assigned to the currently selected category or
                // any of its parents.

                while (!currentLevel.IsNew)
                {
                    if (currentLevel.CallScript.Length > 0)
                    {
                        showCallScript = true;
                        break;
                    }
                    else
                    {
                        currentLevel.LoadSpan.Parent.Load = true;
                    }

                    if (!currentLevel.Parent.IsNew)
                    {
                        currentLevel = CategoryService.Get(currentLevel.Parent.Identifier, categoryLoadSpan);
                    }
                    else
                    {
                        currentLevel = new Fenvolia.cSupport.Entities.Category();
                    }
                }

                // An empty display value clears any hiding style, while "none" hides the option.
                uxDiv_CallScriptOption.Style.Add(HtmlTextWriterStyle.Display, showCallScript ? "" : "none");
                trCategoryCallScript.Style.Add(HtmlTextWriterStyle.Display, showCallScript ? "" : "none");
            }
        }

        /// <summary>
        /// Fills the assignee label and hidden ID fields from the template. The hidden fields are
        /// written in both branches, so HandlePostBack can always parse them.
        /// </summary>
        private void LoadAssigneeFields()
        {
            if (!CurrentIncidentTemplate.Assignee.IsNew)
            {
                SupportRepresentativeLoadSpan repLoadSpan = new SupportRepresentativeLoadSpan(false);
                repLoadSpan.DisplayName.Load = true;

                GroupLoadSpan groupLoadSpan = new GroupLoadSpan(false);
                groupLoadSpan.Name.Load = true;
                groupLoadSpan.GroupType.Load = true;

                SupportRepresentative assignee = SupportRepresentativeService.Get(CurrentIncidentTemplate.Assignee.Identifier, repLoadSpan);
                // The group is fetched using the template's AssigneeGroup identifier, which is
                // separate from the representative.
                Group assigneeGroup = GroupService.Get(CurrentIncidentTemplate.AssigneeGroup.Identifier, groupLoadSpan);

                // Produces text such as "Rep A - Tier 1". It is mirrored into the hidden field so
                // Page_Load can restore the label on postback.
                lblDefaultAssigneeValue.Text = String.Format("{0} - {1}", assignee.DisplayName, assigneeGroup.Name);
                txtDefaultAssigneeDisplay.Value = lblDefaultAssigneeValue.Text;

                lbClearAssignee.Style[HtmlTextWriterStyle.Display] = "";
            }
            else
            {
                lbClearAssignee.Style[HtmlTextWriterStyle.Display] = "none";
            }

            txtAssigneeID.Value = CurrentIncidentTemplate.Assignee.Identifier.ToString();
            txtAssigneeGroupID.Value = CurrentIncidentTemplate.AssigneeGroup.Identifier.ToString();
        }

        /// <summary>
        /// Binds the open-status list to statuses of type Open or Reopened combined as flags, and
        /// the closed-status list to Closed statuses. Both use a load span limited to label and
        /// type.
        /// </summary>
        private void LoadDefaultIncidentStatuses()
        {
            IncidentStatusLoadSpan statusLoadSpan = new IncidentStatusLoadSpan(false);
            statusLoadSpan.Label.Load = true;
            statusLoadSpan.Type.Load = true;

            // Load the default "Open" statuses
            ddlDefaultOpenIncidentStatus.DataSource = IncidentStatusCollectionService.Get(statusLoadSpan, (IncidentStatusTypes.Open | IncidentStatusTypes.Reopened));
            ddlDefaultOpenIncidentStatus.DataBind();

            // Load the default "Closed" status
            ddlDefaultClosedIncidentStatus.DataSource = IncidentStatusCollectionService.Get(statusLoadSpan, IncidentStatusTypes.Closed);
            ddlDefaultClosedIncidentStatus.DataBind();
        }

        /// <summary>
        /// Binds SLA names and IDs from the proxy, then inserts "None" with value "0" at the top.
        /// The insert has to follow DataBind, because binding rebuilds the item list.
        /// </summary>
        private void LoadSLATypes()
        {
            using (SLAProxyService proxy = new SLAProxyService())
            {
                ddlSLAType.DataTextField = "SLA_NAME";
                ddlSLAType.DataValueField = "ID";

                ddlSLAType.DataSource = proxy.GetAllSLAsForDisplay(false);

                ddlSLAType.DataBind();

                ListItem newListItem = new ListItem("None", "0");

                ddlSLAType.Items.Insert(0, newListItem);
            }
        }

        /// <summary>
        /// Validates the routing choice, applies the routing key, and saves the template. It then
        /// re-evaluates incidents if the SLA changed and returns to the template list. Duplicate
        /// names are reported with an alert instead.
        /// </summary>
        protected void Submit_OnClick(object sender, EventArgs e)
        {
            try
            {
                // The item value "-1" stands for no routing. Any other value is parsed as an
                // IncidentRouteMethod integer.
                if (rbRouteMethod.SelectedValue == "-1")
                {
                    CurrentIncidentTemplate.RouteMethod = IncidentRouteMethod.Null;
                }
                else
                {
                    CurrentIncidentTemplate.RouteMethod = (IncidentRouteMethod)int.Parse(rbRouteMethod.SelectedValue);

                    // Every method other than Null, ByName and BySkill needs a group or location.
                    // Index 0 of ddlSelectKey is the "Select..." placeholder, so an index of 0 or
                    // less (or -1 when empty) means nothing was chosen. In that case the alert is
                    // shown and nothing is saved.
                    if (CurrentIncidentTemplate.RouteMethod != IncidentRouteMethod.Null &&
                        CurrentIncidentTemplate.RouteMethod != IncidentRouteMethod.ByName &&
                        CurrentIncidentTemplate.RouteMethod != IncidentRouteMethod.BySkill &&
                        ddlSelectKey.SelectedIndex <= 0)
                    {
                        // A group or location must be selected
                        String selection = "";
                        if (CurrentIncidentTemplate.RouteMethod == IncidentRouteMethod.ByGroup)
                            selection = "group";
                        else if (CurrentIncidentTemplate.RouteMethod == IncidentRouteMethod.ByLocation || CurrentIncidentTemplate.RouteMethod == IncidentRouteMethod.ByLocationBySkill)
                            selection = "location";

                        ScriptManager.RegisterStartupScript(Page, GetType(), "selectRouteKeyJS", "alert('A " + selection + " must be selected before continuing.');", true);
                        return;
                    }

                    // The key is interpreted by list position, not by enum value: position 2 is
                    // group routing, and positions 3 and 5 are location routing.
                    if (rbRouteMethod.SelectedIndex == 2)
                    {
                        CurrentIncidentTemplate.LoadBalancedRouteGroup = new Group(int.Parse(ddlSelectKey.SelectedValue));
                    }
                    else if (rbRouteMethod.SelectedIndex == 3 || rbRouteMethod.SelectedIndex == 5)
                    {
                        CurrentIncidentTemplate.LoadBalancedRouteLocation = new Location(int.Parse(ddlSelectKey.SelectedValue));
                    }
                }

                // new Guid throws FormatException if the hidden field doesn't hold a GUID. That
                // exception isn't caught here.
                CurrentIncidentTemplate.Guid = new Guid(txtTemplateGuid.Value);

                IncidentTemplateService.Save(CurrentIncidentTemplate);
                // The identifier is read back after Save, so the SLA update below gets the real ID
                // of a newly created template.
                txtID.Value = CurrentIncidentTemplate.Identifier.ToString();

                // Only a changed SLA selection triggers the incident pass, which can save many
                // incidents.
                if (originalSlaId.Value != ddlSLAType.SelectedValue.ToString())
                {
                    // Matrix's have changed.  Update all incidents w/ this template.
                    originalSlaId.Value = ddlSLAType.SelectedValue.ToString();
                    this.HandleSlaChange(int.Parse(txtID.Value));
                }

                Response.Redirect("../ViewConfigDocuments.aspx?menuid=incidentTemplates");
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicate)
            {
                // The template name is JavaScript-encoded before it is placed inside the alert
                // string.
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "duplicateEntryJS", String.Format("alert('A change template with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicate.Parameters.Get("Name")))), true);
            }
        }

        /// <summary>
        /// This method is executed when the Service Level Agreement value has changed.
        /// Therefore, it is necessary to recalculate all the incidents that are associated
        /// with this incident template
        /// </summary>
        /// <param name="intID"></param>
        protected void HandleSlaChange(int intID)
        {
            // The load span covers the SLA, status, escalation and audit fields that the check
            // below reads or that IncidentService.Save may need on each incident.
            IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
            loadSpan.CurrentSlaMatrix.LoadAllProperties();
            loadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.LastEscalationDate.Load = true;
            loadSpan.ModifiedBy.Load = true;
            loadSpan.ModifiedDate.Load = true;
            loadSpan.CreatedDate.Load = true;
            loadSpan.EffectiveSla.LoadAllProperties();
            loadSpan.EscalationEvent.Load = true;
            loadSpan.AutoRouteLevel.Load = true;
            loadSpan.Priority.Load = true;
            loadSpan.Template.ServiceLevelAgreement.Name.Load = true;
            loadSpan.SlaClosureNotificationStatus.Load = true;
            loadSpan.Source.Load = true;
            loadSpan.MissedEmergencyEscalationsCount.Load = true;
            loadSpan.EffectiveSla.Name.Load = true;
            loadSpan.Status.Type.Load = true;
            loadSpan.Status.Label.Load = true;
            loadSpan.Assignee.Load = true;

            // The collection is filtered to incidents whose status type is Open or Reopened and
            // that belong to the template with identifier intID.
            IncidentStatusTypes statusTypes = IncidentStatusTypes.Open;
            statusTypes = statusTypes | IncidentStatusTypes.Reopened;
            statusTypes = statusTypes | IncidentStatusTypes.Open;

            IncidentCollection incidents = IncidentCollectionService.Get(loadSpan, statusTypes, new IncidentTemplate(intID));

            foreach (Incident incident in incidents)
            {
                // An incident is touched only when it still follows the template's SLA, meaning
                // its effective SLA equals the template's, or the template has none. It is also
                // touched only when its effective SLA differs from the one its current SLA matrix
                // gives. Incidents with an SLA set some other way are skipped.
                if (incident.Template.ServiceLevelAgreement == incident.EffectiveSla || incident.Template.ServiceLevelAgreement.IsNew)
                {
                    if (incident.EffectiveSla != incident.CurrentSlaMatrix.EffectiveSla)
                    {
                        // Each affected incident gets a new, unsaved representative as modifier,
                        // the current local time, and the UrgencyImpactSlaChanged escalation
                        // event, and is then saved one at a time.
                        incident.ModifiedBy = new SupportRepresentative();
                        incident.ModifiedDate = DateTime.Now;
                        incident.EscalationEvent = EscalationEvents.UrgencyImpactSlaChanged;
                        IncidentService.Save(incident);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the template whose ID is in the hidden txtID field, then returns to the list.
        /// Nothing happens for "0" or an empty value. If the delete hits a constraint because the
        /// template is still referenced, an alert is shown instead.
        /// </summary>
        protected void btnDeleteEntry_OnClick(Object Source, EventArgs e)
        {
            string id = txtID.Value;
            if (id != "0" && id != "")
            {
                using (IncidentTemplateProxyService proxyService = new IncidentTemplateProxyService())
                {
                    try
                    {
                        // Int32.Parse throws on a non-numeric hidden value, and only the
                        // constraint exception is caught here.
                        int categoryId = Int32.Parse(id);
                        proxyService.DeleteIncidentTemplate(categoryId);

                        Page.Response.Redirect("../ViewConfigDocuments.aspx?menuid=incidentTemplates", true);
                    }
                    catch (Fenvolia.Exceptions.FenvoliaConstraintException)
                    {
                        ScriptManager.RegisterStartupScript(Page, GetType(), "errorJS", "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');", true);
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds ddlSelectKey with routing groups and puts the "Select..." placeholder at index
        /// 0. If the service returns null the list stays empty and its enabled state is unchanged.
        /// </summary>
        private void LoadGroupList()
        {
            //Load Group Name
            ddlSelectKey.Items.Clear();
            IncidentRoutingService irs = new IncidentRoutingService(0);
            DataSet ds = irs.GetGroupsForRouting();
            if (ds != null)
            {
                ddlSelectKey.DataSource = ds;
                ddlSelectKey.DataTextField = "GROUP_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();
                // Enable components
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
                // Insert default item
                ddlSelectKey.Items.Insert(0, "Select...");
            }
        }

        /// <summary>
        /// Same as LoadGroupList but with routing locations. LOCATION_NAME gives the text and ID
        /// gives the value, with "Select..." at index 0.
        /// </summary>
        private void LoadLocationList()
        {
            //Load Location Name
            ddlSelectKey.Items.Clear();
            IncidentRoutingService irs = new IncidentRoutingService(0);
            DataSet ds = irs.GetLocationsForRouting();
            if (ds != null)
            {
                ddlSelectKey.DataSource = ds;
                ddlSelectKey.DataTextField = "LOCATION_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();
                // Enable components
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
                // Insert default item
                ddlSelectKey.Items.Insert(0, "Select...");
            }
        }

        /// <summary>
        /// Fires when the route method radio list changes, so the key dropdown matches the newly
        /// chosen method.
        /// </summary>
        public void rbRouteMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleRouteMethodChange();
        }

        /// <summary>
        /// Group routing loads groups, and both location methods load locations. Any other method,
        /// "-1" included, clears and disables the key dropdown so no stale key is posted.
        /// </summary>
        private void HandleRouteMethodChange()
        {
            IncidentRouteMethod routesBy = (IncidentRouteMethod)int.Parse(rbRouteMethod.SelectedValue);

            if (routesBy == IncidentRouteMethod.ByGroup)
            {
                lblSelectKey.Text = "Group:";
                LoadGroupList();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
            }
            else if (routesBy == IncidentRouteMethod.ByLocation || routesBy == IncidentRouteMethod.ByLocationBySkill)
            {
                lblSelectKey.Text = "Default Location:";
                LoadLocationList();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
            }
            else
            {
                ddlSelectKey.Items.Clear();
                // Disable components
                lblSelectKey.Enabled = false;
                ddlSelectKey.Enabled = false;
            }
        }

        //Set Selected List Item
        private void SetSelectedListItem(ListControl control, string itemValueToSelect)
        {
            ListItem item = control.Items.FindByValue(itemValueToSelect);
            control.SelectedItem.Selected = false;
            if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Updates the labels related to the default mapping
        /// </summary>
        /// <param name="mapping"></param>
        private void UpdateDefaultMappingLabels(Fenvolia.cSupport.Entities.UrgencyImpactMapping mapping)
        {
            uxLabel_DefaultMappingImpactName.Text = mapping.Impact.Name;
            uxLabel_DefaultMappingUrgencyName.Text = mapping.Urgency.Name;
            uxLabel_DefaultMappingPriorityName.Text = mapping.PriorityLabel;
        }

        /// <summary>
        /// Handle the cancel of the url mapping selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_MappingCancel_Click(object sender, System.EventArgs e)
        {
            uxMappingSelect_DefaultMapping.Visible = false;
            uxPlaceHolder_Advanced.Visible = true;
            uxPanel_Buttons.Visible = true;
            uxPanel_MappingsButtons.Visible = false;
        }

        /// <summary>
        ///  Handle the selected mapping change in the url mapping selection
        /// </summary>
        protected void uxMappingSelect_DefaultMapping_SelectedMappingChanged()
        {
            UpdateDefaultMappingLabels(uxMappingSelect_DefaultMapping.SelectedMapping);

            uxMappingSelect_DefaultMapping.Visible = false;
            uxPlaceHolder_Advanced.Visible = true;
            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// Handle the click of the url default mapping change 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxLinkButton_DefaultMapping_Click(object sender, System.EventArgs e)
        {
            uxMappingSelect_DefaultMapping.Visible = !uxMappingSelect_DefaultMapping.Visible;
            uxPlaceHolder_Advanced.Visible = !uxPlaceHolder_Advanced.Visible;
            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// Handles CallScript display for the currently selected Category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void CategorySelection_ValueChanged(object sender, CategorySelectionChangedEventArgs e)
        {
            CategoryLoadSpan categoryLoadSpan = new CategoryLoadSpan(false);
            categoryLoadSpan.CallScript.Load = true;
            Fenvolia.cSupport.Entities.Category level = CategoryService.Get(e.SelectedCategoryID, categoryLoadSpan);

            bool showCallScript = e.ShowCallScript;

            // "inline" shows the elements here, whereas LoadCategoryFields uses an empty style
            // value to show them.
            uxDiv_CallScriptOption.Style.Add(HtmlTextWriterStyle.Display, showCallScript ? "inline" : "none");
            trCategoryCallScript.Style.Add(HtmlTextWriterStyle.Display, showCallScript ? "inline" : "none");

            // Make sure that the checkbox isn't checked if decide not to show the calls script.
            if (!showCallScript)
            {
                // HandlePostBack has already run for this request, so unchecking affects what the
                // next postback stores in DisplayCallScript.
                uxCheckBox_DisplayCallScript.Checked = showCallScript;
            }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Fields for the page's server controls. ASP.NET assigns each one by matching its name to
        /// a control ID in the markup.
        /// </summary>
        protected IncidentStatusDropDownList ddlDefaultOpenIncidentStatus;
        protected IncidentStatusDropDownList ddlDefaultClosedIncidentStatus;

        protected Fenvolia.Desktop.UserControls.Configuration.DefaultMappingSelect uxMappingSelect_DefaultMapping;

        protected FENVOLIAEditor gwieIssueDescription;
        protected FENVOLIAEditor gwieIssueResolution;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ifraAttachments;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtTemplateGuid;

        protected FENVOLIAEditor uxEditor_Header;
        protected FENVOLIAEditor uxEditor_Footer;
        protected Telerik.Web.UI.RadPageView uxPageViewFormat;

        protected LinkButton lbClearAssignee;

        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected ExpandField uxExpandField;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected Telerik.Web.UI.RadPageView uxPageViewBasics;
        protected UpdatePanel uxUpdatePanel_Basics;
        protected Label lblTemplateName;
        protected TextBox txtTemplateName;
        protected ImageButton uxImageButton_txtTemplateNameSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_Name;
        protected HtmlTableRow trCategorization;
        protected CategorySelect uxCategorySelect;
        protected HtmlTableRow trCategoryCallScript;
        protected HtmlGenericControl uxDiv_CallScriptOption;
        protected CheckBox uxCheckBox_DisplayCallScript;
        protected LinkButton uxLinkButton_ViewCallScript;
        protected PlaceHolder uxPlaceHolder_ShortDescription;
        protected ImageButton uxImageButton_uxTextBox_ShortDescriptionSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_ShortDescription;
        protected TextBox uxTextBox_ShortDescription;
        protected ImageButton imgSpellDescription;
        protected ImageButton ImageButton1;
        protected Telerik.Web.UI.RadPageView uxPageViewAdvanced;
        protected UpdatePanel UpdatePanel1;
        protected PlaceHolder uxPlaceHolder_Advanced;
        protected Label lblDefaultAssignee;
        protected HtmlInputHidden txtAssigneeID;
        protected HtmlInputHidden txtDefaultAssigneeDisplay;
        protected HtmlInputHidden txtAssigneeGroupID;
        protected Label lblDefaultAssigneeValue;
        protected Label lblRouteMethod;
        protected RadioButtonList rbRouteMethod;
        protected Label lblSelectKey;
        protected DropDownList ddlSelectKey;
        protected Label lblDefaultOpenIncidnetStatus;
        protected HtmlTableRow uxTableRow_DefaultEmailMapping;
        protected LinkButton uxLinkButton_DefaultMapping;
        protected Label uxLabel_DefaultMappingImpact;
        protected Label uxLabel_DefaultMappingImpactName;
        protected Label uxLabel_DefaultMappingUrgency;
        protected Label uxLabel_DefaultMappingUrgencyName;
        protected Label uxLabel_DefaultMappingPriority;
        protected Label uxLabel_DefaultMappingPriorityName;
        protected HtmlTableRow uxTableRow_DefaultPriority;
        protected Label lblDefaultPriority;
        protected DropDownList ddlPriority;
        protected HtmlTableRow trEnableFollowup;
        protected Label uxLabel_EnableFollowup;
        protected RadioButtonList uxRadioButtonList_EnableFollowup;
        protected HtmlTableRow trDaysToFollowup;
        protected Label lblDaysToFollowup;
        protected TextBox txtDaysToFollowup;
        protected Label uxLabel_AppendText;
        protected RadioButtonList uxRadioButtonList_AppendText;
        protected HtmlTableRow trAvailableToEndUsers;
        protected Label lblAvailableToEndUsers;
        protected RadioButtonList rbAvailableToEndUsers;
        protected Label lblAvailableToSupportReps;
        protected RadioButtonList rbAvailableToSupportReps;
        protected Label lblAutoClose;
        protected HtmlGenericControl idAutoClose;
        protected RadioButtonList rbAutoClose;
        protected Label lblDefaultClosedIncidnetStatus;
        protected Label lblAutoRecordTime;
        protected HtmlGenericControl idAutoRecordTime;
        protected RadioButtonList rbAutoRecordTime;
        protected Label lblTimeWorked;
        protected HtmlGenericControl idTimeWorked;
        protected TextBox txtTimeWorkedHr;
        protected TextBox txtTimeWorkedMinutes;
        protected Label lblSLAType;
        protected DropDownList ddlSLAType;
        protected ImageButton ImageButton2;
        protected ImageButton ImageButton3;
        protected Telerik.Web.UI.RadPageView uxPageViewAttachments;
        protected UpdatePanel updatePanel_Buttons;
        protected Panel uxPanel_Buttons;
        protected Button Submit1;
        protected HtmlGenericControl idDeleteButton;
        protected Panel uxPanel_MappingsButtons;
        protected Button uxButton_MappingCancel;
        protected HtmlInputHidden txtID;
        protected HtmlInputButton btnDeleteEntry;
        protected HtmlInputHidden originalSlaId;
        protected HtmlInputHidden txtCategoryHasCallScript;
        protected HiddenField uxHiddenField_ShortDescriptionRequired;

        #endregion

        #region Member variables

        /// <summary>
        /// Per-request caches for SessionItems and CurrentIncidentTemplate. Each is null at the
        /// start of a request and is filled on first access.
        /// </summary>
        private ListDictionary _sessionItems = null;
        private Fenvolia.cSupport.Entities.IncidentTemplate _currentIncidentTemplate = null;

        #endregion
    }
}
