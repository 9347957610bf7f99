/*
 * Edits one workflow template through a web form. On the first request it fills the SLA,
 * open-status and routing-method lists. It then either applies system configuration defaults for a
 * new template or loads an existing template row chosen by the ID query value. Hidden inputs keep
 * the state the page needs across postbacks: the template ID, the Guid that links attachments, the
 * SLA it loaded with, and the assignee and dependency IDs with their display text. Save reads
 * every control into a WorkflowTemplateData, picks a creation method from the ParentID or ChildID
 * query values, and saves through the proxy service. If the SLA changed, it then updates incidents
 * that use the template.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.Desktop.UserControls.Configuration;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Services;
using Fenvolia.Desktop;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System.Text;
using IncidentStatusLoadSpan = Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan;
using Fenvolia.cSupport.Web.UI;
using GroupLoadSpan = Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
    /// <summary>
    /// Code-behind for the template editor; the protected fields below are the page's server
    /// controls, and the handlers are wired to them by name.
    /// </summary>
    public class EditWorkflowTemplate : Fenvolia.cSupport.Web.UI.PageBase
    {
        #region Fields

        /// <summary>
        /// Displayed when displaying new templates
        /// </summary>

        protected Label lblTitle;

        /// <summary>
        /// Sets if the incident will be closed when the children are closed
        /// </summary>

        protected Label lblAutoClose;

        /// <summary>
        /// Value indicates if the incident will be closed when the children are closed
        /// </summary>

        protected RadioButtonList rbAutoClose;

        /// <summary>
        /// Sets if the incident time worked is filled in on time
        /// </summary>

        protected Label lblAutoRecordTime;

        /// <summary>
        /// Value indicates if the incident time worked is filled in when other incidents are closed
        /// </summary>

        protected RadioButtonList rbAutoRecordTime;

        /// <summary>
        /// Sets the default time worked of if enabled
        /// </summary>

        protected Label lblTimeWorked;

        /// <summary>
        /// Value for the time worked in hours when auto time record is enabled
        /// </summary>

        protected TextBox txtTimeWorkedHr;

        /// <summary>
        /// Value for the time worked in minutes when auto time record is enabled
        /// </summary>

        protected TextBox txtTimeWorkedMinutes;

        /// <summary>
        /// Div to hide auto close options
        /// </summary>

        protected HtmlGenericControl idAutoClose;

        /// <summary>
        /// Div to hide auto time worked options
        /// </summary>

        protected HtmlGenericControl idAutoRecordTime;

        /// <summary>
        /// Div to hide time worked option
        /// </summary>

        protected HtmlGenericControl idTimeWorked;

        /// <summary>
        /// Placeholder for Auto Close Options
        /// </summary>

        protected PlaceHolder phAutoCloseOptions;

        /// <summary>
        /// Rich editor for the incident description; LoadFieldValues fills it with HTML-decoded
        /// text and Save reads its Html as is.
        /// </summary>
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor gwieIssueDescription;

        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor gwieIssueResolution;

        protected Fenvolia.cSupport.Web.UI.WebControls.IncidentStatusDropDownList ddlDefaultIncidentStatus;

        /// <summary>
        /// Default urgency/impact mapping picker, shown in place of the Advanced placeholder while
        /// a mapping is being chosen; its SelectedMapping is copied to the template on Save.
        /// </summary>
        protected DefaultMappingSelect uxMappingSelect_Default;

        /// <summary>
        /// Shown only when the page holds a saved template, that is when txtID parses to a value
        /// above zero.
        /// </summary>
        protected Button uxButton_Delete;

        /// <summary>
        /// Holds the assignee ID that Save stores; it is set from the loaded row only when that ID
        /// is neither empty nor "0".
        /// </summary>
        protected HiddenField uxHiddenField_DefaultAssignee;

        /// <summary>
        /// Holds the assignee group ID that Save stores, under the same empty-or-"0" rule as the
        /// assignee field.
        /// </summary>
        protected HiddenField uxHiddenField_DefaultGroupId;

        /// <summary>
        /// Set to "true" when the loaded template has children and to an empty string when it does
        /// not.
        /// </summary>
        protected HiddenField uxHiddenField_HasChildren;

        protected HtmlGenericControl ifraAttachments;

        /// <summary>
        /// Guid that ties uploaded attachments to this template; it is created once per new
        /// template and sent with the template on Save.
        /// </summary>
        protected HtmlInputHidden txtTemplateGuid;

        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_Header;

        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_Footer;

        /// <summary>
        /// Format tab page; it is hidden together with tab index 2 when end-user display is off or
        /// the template is a child step.
        /// </summary>
        protected Telerik.Web.UI.RadPageView uxPageViewFormat;

        protected LinkButton lbClearAssignee;

        /// <summary>
        /// Tab strip whose tab at index 2 is treated as the Format tab and is hidden with
        /// uxPageViewFormat.
        /// </summary>
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;

        protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;

        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;

        protected Telerik.Web.UI.RadPageView uxPageViewBasics;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_Basics;

        protected Label lblTemplateName;

        protected TextBox txtTemplateName;

        protected ImageButton uxImageButton_txtTemplateNameSpellCheck;

        protected Telerik.Web.UI.RadSpell uxRadSpell_Name;

        protected HtmlGenericControl uxDiv_Category;

        protected Fenvolia.Common.userControls.CategorySelect uxCategorySelect;

        protected HtmlGenericControl uxDiv_CallScriptOption;

        protected CheckBox uxCheckBox_DisplayCallScript;

        protected LinkButton uxLinkButton_ViewCallScript;

        protected PlaceHolder uxPlaceHolder_ShortDescription;

        protected ImageButton uxImageButton_uxTextBox_ShortDescriptionSpellCheck;

        protected Telerik.Web.UI.RadSpell uxRadSpell_ShortDescription;

        protected TextBox uxTextBox_ShortDescription;

        protected ImageButton imgSpellDescription;

        protected ImageButton imgSpellResolution;

        protected Telerik.Web.UI.RadPageView uxPageViewAdvanced;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_Advanced;

        protected PlaceHolder uxPlaceHolder_Advanced;

        /// <summary>
        /// Display text for the default assignee in the form "First Last - Group"; on postback
        /// Page_Load copies it into lblDefaultAssigneeValue.
        /// </summary>
        protected HtmlInputHidden txtDefaultAssigneeDisplay;

        /// <summary>
        /// Assignee ID read from the stored template; LoadAssigneeFieldValues looks up the rep's
        /// name with it.
        /// </summary>
        protected HtmlInputHidden txtAssigneeID;

        protected HtmlInputHidden txtAssigneeGroupID;

        protected Label lblDefaultAssignee;

        protected Label lblDefaultAssigneeValue;

        protected Label lblRouteMethod;

        /// <summary>
        /// Routing methods; the two skill-based items are appended in Page_Load only when
        /// categories are enabled, and each item value is the method's integer value.
        /// </summary>
        protected RadioButtonList rbRouteMethod;

        protected Label lblSelectKey;

        /// <summary>
        /// Group or location key for group- and location-based routing; position 0 is the
        /// "Select..." item, which Save treats as no selection.
        /// </summary>
        protected DropDownList ddlSelectKey;

        protected Label lblDefaultIncidnetStatus;

        protected HtmlTableRow uxTableRow_DefaultPriority;

        protected Label lblDefaultPriority;

        protected DropDownList ddlPriority;

        protected HtmlTableRow uxTableRow_DefaultMapping;

        protected LinkButton uxLinkButton_DefaultMapping;

        protected Label uxLabel_DefaultMappingImpact;

        protected Label uxLabel_DefaultMappingImpactName;

        protected Label uxLabel_DefaultMappingUrgency;

        protected Label uxLabel_DefaultMappingUrgencyName;

        protected Label uxLabel_DefaultMappingPriority;

        protected Label uxLabel_DefaultMappingPriorityName;

        protected HtmlTableRow trDaysToFollowup;

        protected Label lblDaysToFollowup;

        protected TextBox txtDaysToFollowup;

        protected PlaceHolder phAvailabilityOptions;

        protected Label uxLabel_AppendText;

        protected RadioButtonList uxRadioButtonList_AppendText;

        protected HtmlTableRow trAvailableToEndUsers;

        protected Label lblAvailableToEndUsers;

        protected RadioButtonList rbAvailableToEndUsers;

        protected Label lblAvailableToSupportReps;

        protected RadioButtonList rbAvailableToSupportReps;

        protected Label lblSLAType;

        /// <summary>
        /// SLA list, with "None" (value "0") at position 0 followed by the SLAs from the proxy
        /// service.
        /// </summary>
        protected DropDownList ddlSLAType;

        protected PlaceHolder phDependency;

        protected Label lblDependency;

        protected Label lblDependencyValue;

        protected ImageButton ImageButton2;

        protected ImageButton ImageButton3;

        protected Telerik.Web.UI.RadPageView uxPageViewAttachments;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_Buttons;

        /// <summary>
        /// Normal Save/Cancel/Delete buttons; the mapping handlers show either this panel or
        /// uxPanel_MappingButtons.
        /// </summary>
        protected Panel uxPanel_Buttons;

        protected Button uxButton_Save;

        protected Button uxButton_Cancel;

        protected Button uxButton_DeleteNodeAndChildren;

        protected Button uxButton_DeleteSingleNode;

        protected Button uxButton_CancelDelete;

        protected Panel uxPanel_MappingButtons;

        protected Button uxButton_MappingCancel;

        /// <summary>
        /// ID of the template being edited; it is empty or "0" for a new template and is set to the
        /// saved ID after Save.
        /// </summary>
        protected HtmlInputHidden txtID;

        /// <summary>
        /// Dependency template ID; Save parses it and stores 0 when it is not a number.
        /// </summary>
        protected HtmlInputHidden txtDependencyID;

        protected HtmlInputHidden txtDependencyDisplay;

        /// <summary>
        /// SLA ID selected when the template was loaded, compared on Save to detect an SLA change.
        /// </summary>
        protected HtmlInputHidden originalSlaId;

        /// <summary>
        /// Category select control that, on change, shows or hides the call script option from the
        /// event's ShowCallScript flag.
        /// </summary>
        protected HtmlInputHidden txtCategoryHasCallScript;

        protected HiddenField uxHiddenField_ShortDescriptionRequired;

        #endregion Fields 

        #region Methods

        /// <summary>
        /// On the first request the page is built from configuration and the stored template; on a
        /// postback only the labels that come from hidden inputs are rebuilt, because the controls
        /// keep their own state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Adds the page's client script through the AJAX ScriptManager, so the page must host
            // one or GetCurrent returns nothing to add to.
            ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(ResolveUrl("EditWorkflowTemplate.aspx.js")));


            if (Page.IsPostBack)
            {
                // Rechecks call script visibility on every postback, because the chosen category
                // may have changed since the last request.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    LoadCategoryFieldValue();
                }
                // Labels are rebuilt from hidden inputs that client script can change, and the
                // text is HTML-encoded so names show as text rather than markup.
                lblDefaultAssigneeValue.Text = HttpUtility.HtmlEncode(txtDefaultAssigneeDisplay.Value);
                lblDependencyValue.Text = HttpUtility.HtmlEncode(txtDependencyDisplay.Value);
                // Keeps Delete visible after postbacks once the template has a positive ID, such
                // as after a failed save of an existing template.
                if (!String.IsNullOrEmpty(txtID.Value) && int.Parse(txtID.Value) > 0)
                {
                    uxButton_Delete.Visible = true;
                }
            }
            else
            {
                // A missing ID means a new template, "0" means neither defaults nor stored values
                // are loaded, and any other value is parsed and loaded.
                string strTemplateID = Request.QueryString["ID"];

                // The SLA and status lists must be bound before LoadFieldValues, which selects
                // items inside them.
                LoadSLATypes();
                LoadDefaultIncidentStatus();

                if (!SysConfig.Incident.Categories.Enabled)
                {
                    uxDiv_Category.Visible = false;
                }
                else
                {
                    // GetHashCode on an enum returns its underlying integer, so these item values
                    // parse back to the same IncidentRouteMethod in HandleRouteMethodChange and
                    // Save.
                    rbRouteMethod.Items.Add(new ListItem("By Skill", IncidentRouteMethod.BySkill.GetHashCode().ToString()));
                    rbRouteMethod.Items.Add(new ListItem("By Location By Skill", IncidentRouteMethod.ByLocationBySkill.GetHashCode().ToString()));
                }


                // Only one of the two priority inputs is shown: the urgency/impact mapping when
                // mapping is enabled, and the plain priority list otherwise.
                uxTableRow_DefaultMapping.Visible = SysConfig.Incident.Features.MappingEnabled;
                uxTableRow_DefaultPriority.Visible = !SysConfig.Incident.Features.MappingEnabled;

                if (strTemplateID == null) //new template
                {
                    txtDaysToFollowup.Text = SysConfig.Incident.Followup.Days.ToString();
                    ddlDefaultIncidentStatus.SelectedIncidentStatus = SysConfig.Incident.Features.DefaultIncidentStatus;
                    // The configured default priority is used as a list position, so the order of
                    // ddlPriority items must follow the enum values.
                    ddlPriority.SelectedIndex = (int)SysConfig.Incident.Features.DefaultPriority;
                    uxMappingSelect_Default.SelectedMapping = SysConfig.Incident.Features.DefaultMapping;
                    this.UpdateDefaultMappingLabels(uxMappingSelect_Default.SelectedMapping);

                    // With no assignee yet there is nothing to clear, so the clear link is hidden
                    // by CSS and stays in the page for client script.
                    lbClearAssignee.Style[HtmlTextWriterStyle.Display] = "none";
                    //if they are adding a child or a parent disable the availability options and format tab
                    if (Request.QueryString["ParentID"] != null || Request.QueryString["ChildID"] != null)
                    {
                        // A template created as a parent or child of another shows its dependency
                        // and hides the availability options, the call script option and the
                        // Format tab.
                        phDependency.Visible = true;
                        phAvailabilityOptions.Visible = false;
                        uxDiv_CallScriptOption.Visible = false;
                        uxRadTabStrip.Tabs[2].Visible = false;
                        uxPageViewFormat.Visible = false;
                    }

                    if (!SysConfig.Global.EUDEnabled)
                    {
                        uxPageViewFormat.Visible = false;
                        uxRadTabStrip.Tabs[2].Visible = false;
                    }
                }
                else if (strTemplateID != "0")  //we already have data
                {
                    // Keeps the ID in a hidden input so postbacks and Save act on the same
                    // template.
                    txtID.Value = strTemplateID;
                    uxButton_Delete.Visible = true;

                    using (WorkflowTemplateProxyService workflowTemplatesService = new WorkflowTemplateProxyService())
                    {
                        try
                        {
                            // If the ID is not numeric, int.Parse throws before the service is
                            // called; a cast failure inside LoadFieldValues is caught, and the
                            // fields set before it stay as they are.
                            DataSet workflowTemplateDataset = workflowTemplatesService.GetTemplateByID(int.Parse(strTemplateID));
                            LoadFieldValues(workflowTemplateDataset);
                        }
                        catch (InvalidCastException)
                        {
                        }
                    }
                }

                // LoadFieldValues may already have set the stored Guid; a fresh Guid is made only
                // when none was loaded, so attachments of a new template share the Guid that Save
                // will store.
                if (String.IsNullOrEmpty(txtTemplateGuid.Value))
                {
                    txtTemplateGuid.Value = Guid.NewGuid().ToString();
                }


                //Set up the attachments iframe
                string attachmentType = "15";
                // Points the attachments frame at the shared attachments page for this template's
                // Guid, trimming the application path's trailing slash so the URL has a single
                // '/'.
                ifraAttachments.Attributes["src"] = Request.ApplicationPath.TrimEnd('/') + "/Common/Pages/Attachments.aspx?AttachmentType=" + attachmentType + "&Guid=" + txtTemplateGuid.Value;

                if (!SysConfig.Incident.Followup.Enabled)
                {
                    trDaysToFollowup.Visible = false;
                }

                if (!SysConfig.Global.EUDEnabled)
                {
                    trAvailableToEndUsers.Visible = false;
                }

                uxPlaceHolder_ShortDescription.Visible = SysConfig.Incident.Features.ShortDescriptionEnabled;
                // Written as lowercase "true" or "false" from the configuration boolean.
                this.uxHiddenField_ShortDescriptionRequired.Value = SysConfig.Incident.Features.ShortDescriptionRequired.ToString().ToLower();
                // With short descriptions enabled this reads "Append Short
                // Description/Description/Resolution to Existing Text:", and otherwise "Append
                // Description/Resolution to Existing Text:".
                this.uxLabel_AppendText.Text =
                    string.Format("Append {0}Description/Resolution to Existing Text:",
                    SysConfig.Incident.Features.ShortDescriptionEnabled ? "Short Description/" : string.Empty);
            }
        }

        /// <summary>
        /// Copies the first INCIDENT_TEMPLATES row into the controls; with no rows nothing changes.
        /// Direct casts such as (bool) and (Int32) throw InvalidCastException on DBNull, which
        /// Page_Load catches.
        /// </summary>
        private void LoadFieldValues(DataSet dataToLoad)
        {
            if (dataToLoad.Tables["INCIDENT_TEMPLATES"].Rows.Count > 0)
            {
                DataRow DR = dataToLoad.Tables["INCIDENT_TEMPLATES"].Rows[0];
                // Assign Edit Fields
                txtTemplateName.Text = DR["NAME"].ToString();

                int categoryId = 0;
                // A null or non-numeric category leaves categoryId at 0, which the rest of the
                // page treats as "no category".
                int.TryParse(DR["ID_CATEGORY"].ToString(), out categoryId);
                this.uxCategorySelect.CategoryID = categoryId;

                uxCheckBox_DisplayCallScript.Checked = (bool)DR["DISPLAY_CALL_SCRIPT"];
                // Description and resolution are stored HTML-encoded and decoded here for the
                // editors, while the header and footer below are used without decoding.
                gwieIssueDescription.Html = HttpUtility.HtmlDecode(DR["PROBLEM"].ToString());
                gwieIssueResolution.Html = HttpUtility.HtmlDecode(DR["RESOLUTION"].ToString());

                txtAssigneeID.Value = DR["ID_ASSIGNEE"].ToString();
                // An empty or "0" assignee means none, so the hidden field Save reads is left
                // empty.
                if (txtAssigneeID.Value != "" && txtAssigneeID.Value != "0")
                {
                    this.uxHiddenField_DefaultAssignee.Value = txtAssigneeID.Value;
                }
                txtAssigneeGroupID.Value = DR["ID_ASSIGNEE_GROUP"].ToString();
                if (txtAssigneeGroupID.Value != "" && txtAssigneeGroupID.Value != "0")
                {
                    this.uxHiddenField_DefaultGroupId.Value = txtAssigneeGroupID.Value;
                }


                var loadSpan = new IncidentStatusLoadSpan(false);
                loadSpan.Label.Load = true;
                loadSpan.Type.Load = true;
                // Loads the stored open status with its label and type so the dropdown can match
                // it against the bound open statuses.
                ddlDefaultIncidentStatus.SelectedIncidentStatus = IncidentStatusService.Get((Int32)DR["ID_OPEN_STATUS"], loadSpan);

                ddlPriority.SelectedIndex = (int)DR["PRIORITY"];
                txtDaysToFollowup.Text = DR["DAYS_TO_FOLLOWUP"].ToString();

                // The mapping is loaded with its priority and the urgency and impact names, which
                // UpdateDefaultMappingLabels displays.
                var mappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
                mappingLoadSpan.Priority.Load = true;
                mappingLoadSpan.Urgency.Name.Load = true;
                mappingLoadSpan.Impact.Name.Load = true;

                if (SysConfig.Incident.Features.ShortDescriptionEnabled)
                {
                    uxTextBox_ShortDescription.Text = DR["SHORT_DESCRIPTION"].ToString();
                }

                // A null default mapping leaves the picker and labels as they are.
                if (!DBNull.Value.Equals(DR["ID_DEFAULT_MAPPING"]))
                {
                    uxMappingSelect_Default.SelectedMapping = UrgencyImpactMappingService
                        .Get((Int32)DR["ID_DEFAULT_MAPPING"], mappingLoadSpan);
                    UpdateDefaultMappingLabels(uxMappingSelect_Default.SelectedMapping);
                }

                // Position 0 of the append, end-user and rep lists stands for "yes" and position 1
                // for "no"; Save instead checks for the item value "1".
                if ((bool)DR["APPEND_TEXT"])
                {
                    uxRadioButtonList_AppendText.SelectedIndex = 0;
                }
                else
                {
                    uxRadioButtonList_AppendText.SelectedIndex = 1;
                }

                // Only "yes" is set for end users, so a false value keeps the list's markup
                // default.
                if ((bool)DR["AVAILABLE_TO_CUSTOMERS"])
                {
                    rbAvailableToEndUsers.SelectedIndex = 0;
                }

                if ((bool)DR["AVAILABLE_TO_REPS"])
                {
                    rbAvailableToSupportReps.SelectedIndex = 0;
                }
                else
                {
                    rbAvailableToSupportReps.SelectedIndex = 1;
                }

                if ((bool)DR["HAS_CHILDREN"])
                {
                    phDependency.Visible = true;
                }
                else
                {
                    phDependency.Visible = false;
                }

                // A template with a parent is a child step: it hides the availability and call
                // script options and the Format tab and shows its dependency.
                if ((bool)DR["HAS_PARENT"])
                {
                    phAvailabilityOptions.Visible = false;
                    uxDiv_CallScriptOption.Visible = false;
                    phDependency.Visible = true;
                    uxRadTabStrip.Tabs[2].Visible = false;
                    uxPageViewFormat.Visible = false;
                }
                else
                {
                    phAvailabilityOptions.Visible = true;
                    uxDiv_CallScriptOption.Visible = true;
                    phDependency.Visible = false;
                }

                // Both lookups use values set above: the category ID and the assignee and group
                // IDs.
                this.LoadCategoryFieldValue();      
                this.LoadAssigneeFieldValues();

                if (!String.IsNullOrEmpty(DR["GUID"].ToString()))
                {
                    txtTemplateGuid.Value = DR["GUID"].ToString();
                }

                // Header and footer apply only when end-user display is enabled, and an empty
                // stored value keeps the editor's current content.
                if (SysConfig.Global.EUDEnabled)
                {
                    if (!String.IsNullOrEmpty(DR["HEADER"].ToString()))
                    {
                        uxEditor_Header.Html = DR["HEADER"].ToString();
                    }

                    if (!String.IsNullOrEmpty(DR["FOOTER"].ToString()))
                    {
                        uxEditor_Footer.Html = DR["FOOTER"].ToString();
                    }
                }

                // DataRow.ToString on a bool gives "True" or "False", so this yields "true" or an
                // empty string.
                uxHiddenField_HasChildren.Value = (DR["HAS_CHILDREN"].ToString() == "True" ? "true" : "");
                txtDependencyID.Value = DR["ID_DEPENDENCY"].ToString();
                txtDependencyDisplay.Value = DR["DEPENDENCY_NAME"].ToString();
                lblDependencyValue.Text = HttpUtility.HtmlEncode(txtDependencyDisplay.Value);


                // A null SLA gives an empty string; an SLA missing from the display list is
                // fetched by ID and appended, so the template keeps it when saved.
                string slaValue = DR["ID_SLA"].ToString();
                ListItem item = ddlSLAType.Items.FindByValue(slaValue);
                if (item == null)
                {
                    if (slaValue != "")
                    {
                        using (SLAProxyService sLAProxyService = new SLAProxyService())
                        {
                            DataSet slaDataSet = sLAProxyService.GetSLAByID(slaValue);
                            if (slaDataSet.Tables[0].Rows.Count > 0)
                            {
                                DataRow row = slaDataSet.Tables[0].Rows[0];
                                ddlSLAType.Items.Add(new ListItem(row["SLA_NAME"].ToString(), row["ID"].ToString()));
                                ddlSLAType.SelectedIndex = ddlSLAType.Items.Count - 1;
                            }
                        }
                    }
                }
                else
                {
                    item.Selected = true;
                }
                // DropDownList reports the first item when nothing is selected, so a template with
                // no SLA records "0" from the "None" item.
                originalSlaId.Value = ddlSLAType.SelectedValue;

                // Maps the stored route method to a radio position: Null→0, ByName→1, ByGroup→2,
                // ByLocation→3, BySkill→4, ByLocationBySkill→5. Group and location methods also
                // reload and select the routing key.
                IncidentRouteMethod route;
                // A null route method is treated as Null (no load-balanced route), which is position 0.
                if (DR["LOAD_BALANCED_ROUTE_METHOD"] == DBNull.Value)
                {
                    route = IncidentRouteMethod.Null;
                }
                else
                {
                    // Convert.ToInt32 accepts any numeric column type, and the integer is cast to
                    // the enum with no range check.
                    route = (IncidentRouteMethod)Convert.ToInt32(DR["LOAD_BALANCED_ROUTE_METHOD"]);
                }

                string strRouteGroupID = DR["ID_LOAD_BALANCED_ROUTE_GROUP"].ToString();
                string strRouteLocationID = DR["ID_LOAD_BALANCED_ROUTE_LOCATION"].ToString();

                if (route == IncidentRouteMethod.Null)
                {
                    rbRouteMethod.SelectedIndex = 0;
                }
                else if (route == IncidentRouteMethod.ByName)
                {
                    rbRouteMethod.SelectedIndex = 1;
                }
                else if (route == IncidentRouteMethod.ByGroup)
                {
                    lblSelectKey.Text = "Group:";
                    rbRouteMethod.SelectedIndex = 2;
                    LoadGroupList();
                    SetSelectedListItem(ddlSelectKey, strRouteGroupID);
                }
                else if (route == IncidentRouteMethod.ByLocation)
                {
                    lblSelectKey.Text = "Default Location:";
                    rbRouteMethod.SelectedIndex = 3;
                    LoadLocationList();
                    SetSelectedListItem(ddlSelectKey, strRouteLocationID);
                }
                else if (route == IncidentRouteMethod.BySkill)
                {
                    // Positions 4 and 5 are the items appended only when categories are enabled;
                    // without them a skill-based template shows position 0.
                    if (SysConfig.Incident.Categories.Enabled)
                    {
                        rbRouteMethod.SelectedIndex = 4;
                    }
                    else
                    {
                        rbRouteMethod.SelectedIndex = 0;
                    }
                }
                else if (route == IncidentRouteMethod.ByLocationBySkill)
                {
                    if (SysConfig.Incident.Categories.Enabled)
                    {
                        lblSelectKey.Text = "Default Location:";
                        rbRouteMethod.SelectedIndex = 5;
                        LoadLocationList();
                        SetSelectedListItem(ddlSelectKey, strRouteLocationID);
                    }
                    else
                    {
                        rbRouteMethod.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the call script option when the selected category, or the nearest ancestor with a
        /// script, has a non-empty call script. Category ID 0 leaves the display style unchanged.
        /// </summary>
        private void LoadCategoryFieldValue()
        {
            if (!this.uxCategorySelect.CategoryID.Equals(0))
            {
                bool showCallScript = false;
                // The load span brings in each category's entry, its call script and its parent's
                // entry, which the walk up the parent chain needs.
                var loadSpan = new CategoryLoadSpan(false);
                loadSpan.Entry.Load = true;
                loadSpan.CallScript.Load = true;
                loadSpan.Parent.Entry.Load = true;

                var category = CategoryService.Get(this.uxCategorySelect.CategoryID, loadSpan);

                // Example: a leaf with an empty script whose parent has a script ends on the
                // second pass with showCallScript true. A new Category stands for reaching the top
                // of the chain.
                while (!showCallScript && !category.IsNew)
                {
                    if (category.CallScript.Length > 0)
                    {
                        showCallScript = true;
                    }
                    else
                    {
                        var parentCallScript = category.Parent;
                        if(!parentCallScript.IsNew)
                        {
                            category = CategoryService.Get(parentCallScript.Identifier, loadSpan);
                        }
                        else
                        {
                            category = new Category();
                        }
                    }
                }

                // Only the CSS display changes, so the option stays in the page and can be shown
                // again without a server round trip.
                uxDiv_CallScriptOption.Style.Add(HtmlTextWriterStyle.Display, showCallScript ? "" : "none");
            }
        }

        /// <summary>
        /// Set the assignee field values based on the incident template ID.
        /// </summary>
        private void LoadAssigneeFieldValues()
        {
            // Builds "FNAME LNAME" and then adds " - group name" when a group is set. For FNAME
            // "A", empty LNAME and group "G", the trimmed result is "A - G".
            if (txtAssigneeID.Value != "" && txtAssigneeID.Value != "0")
            {
                StringBuilder assigneeDisplayName = new StringBuilder();
                StringBuilder defaultAssignee = new StringBuilder();

                DataSet repNameDataSet = null;

                using (RepProxyService repProxyRepName = new RepProxyService())
                {
                    // Int32.Parse throws if the hidden assignee ID is not numeric; the proxy
                    // service is disposed before the result is used.
                    repNameDataSet = repProxyRepName.GetRepByID(Int32.Parse(txtAssigneeID.Value));
                }

                if (repNameDataSet.Tables["REPS"].Rows.Count > 0)
                {
                    DataRow assigneeRow = repNameDataSet.Tables["REPS"].Rows[0];

                    assigneeDisplayName.Append(assigneeRow["FNAME"].ToString());
                    assigneeDisplayName.Append(" ");
                    assigneeDisplayName.Append(assigneeRow["LNAME"].ToString());
                    defaultAssignee.Append(assigneeDisplayName.ToString().Trim());

                    // A known assignee can be cleared, so the clear link is shown.
                    lbClearAssignee.Style[HtmlTextWriterStyle.Display] = "";

                    if (txtAssigneeGroupID.Value != "" && txtAssigneeGroupID.Value != "0")
                    {
                        var loadSpan = new GroupLoadSpan(false);
                        loadSpan.Name.Load = true;

                        String groupName = GroupService.Get(
                            Int32.Parse(txtAssigneeGroupID.Value), loadSpan).Name;
                        // An empty group name adds no separator, so the text is just the rep's
                        // name.
                        if (groupName != "")
                        {
                            defaultAssignee.Append(" - ");
                            defaultAssignee.Append(groupName);
                        }
                    }
                }
                else
                {
                    // If no rep row is found, the link is hidden and the display text below
                    // becomes empty.
                    lbClearAssignee.Style[HtmlTextWriterStyle.Display] = "none";
                }

                txtDefaultAssigneeDisplay.Value = defaultAssignee.ToString();
                lblDefaultAssigneeValue.Text = HttpUtility.HtmlEncode(txtDefaultAssigneeDisplay.Value);
            }
            else
            {
                lbClearAssignee.Style[HtmlTextWriterStyle.Display] = "none";
            }
        }

        /// <summary>
        /// Load the list of IncidentStatus for the DefaultIncidentStatus dropdown box.
        /// </summary>
        private void LoadDefaultIncidentStatus()
        {
            var loadSpan = new IncidentStatusLoadSpan(false);
            loadSpan.Label.Load = true;
            loadSpan.Type.Load = true;

            // Only statuses of type Open are offered as the default open status.
            ddlDefaultIncidentStatus.DataSource = IncidentStatusCollectionService.Get(loadSpan, IncidentStatusTypes.Open);
            ddlDefaultIncidentStatus.DataBind();
        }

        /// <summary>
        /// Loads the ddlSLATypes dropdown.
        /// </summary>
        private void LoadSLATypes()
        {
            // The service is disposed once binding finishes; "None" with value "0" is inserted
            // after DataBind so rebinding does not remove it.
            using (SLAProxyService slaService = new SLAProxyService())
            {
                ddlSLAType.DataTextField = "SLA_NAME";
                ddlSLAType.DataValueField = "ID";
                ddlSLAType.DataSource = slaService.GetAllSLAsForDisplay(false);
                ddlSLAType.DataBind();

                ListItem noneItem = new ListItem("None", "0");
                ddlSLAType.Items.Insert(0, noneItem);
            }
        }

        /// <summary>
        /// Load the routing groups into the ddlSelectKey dropdown.
        /// </summary>
        private void LoadGroupList()
        {
            // Clears first so group items never mix with earlier location items. If the service
            // returns null, the list stays empty and its enabled state is unchanged.
            ddlSelectKey.Items.Clear();

            IncidentRoutingService irs = new IncidentRoutingService(0);
            DataSet routingData = irs.GetGroupsForRouting();

            if (routingData != null)
            {
                ddlSelectKey.DataSource = routingData;
                ddlSelectKey.DataTextField = "GROUP_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();

                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;

                // The placeholder goes at index 0 after binding, so Save's SelectedIndex <= 0
                // check means no group was chosen.
                ddlSelectKey.Items.Insert(0, "Select...");
            }
        }

        /// <summary>
        /// Load locations into the routing criteria select key dropdown.
        /// </summary>
        private void LoadLocationList()
        {
            // Same as LoadGroupList, but fills the key list from locations with LOCATION_NAME as
            // text.
            ddlSelectKey.Items.Clear();

            IncidentRoutingService irs = new IncidentRoutingService(0);
            DataSet routingData = irs.GetLocationsForRouting();

            if (routingData != null)
            {
                ddlSelectKey.DataSource = routingData;
                ddlSelectKey.DataTextField = "LOCATION_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();

                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;

                ddlSelectKey.Items.Insert(0, "Select...");
            }
        }

        /// <summary>
        /// Handle a change in selection (of load balancing method).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void rbRouteMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleRouteMethodChange();
        }

        /// <summary>
        /// Handle selecting a new routing method.
        /// </summary>
        private void HandleRouteMethodChange()
        {
            // The item value is the method's integer value, so this parse gives back the enum
            // member.
            IncidentRouteMethod route =
                (IncidentRouteMethod)Int32.Parse(rbRouteMethod.SelectedValue);

            if (route == IncidentRouteMethod.ByGroup)
            {
                lblSelectKey.Text = "Group:";
                LoadGroupList();

                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
            }
            else if (route == IncidentRouteMethod.ByLocation || route == IncidentRouteMethod.ByLocationBySkill)
            {
                lblSelectKey.Text = "Default Location:";
                LoadLocationList();

                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
            }
            else
            {
                // Methods without a key (Null, ByName, BySkill) clear and disable the key list, so
                // Save reads no stale key.
                ddlSelectKey.Items.Clear();

                lblSelectKey.Enabled = false;
                ddlSelectKey.Enabled = false;
            }

            // After the routing change it also rebuilds the assignee display and the call script
            // visibility from the current hidden values.
            LoadAssigneeFieldValues();

            LoadCategoryFieldValue();
        }

        /// <summary>
        /// Select an item on a list control by searching for its "value"
        /// </summary>
        /// <param name="control">List control to navigate</param>
        /// <param name="itemValueToSelect">Item value to search for</param>
        private void SetSelectedListItem(ListControl control, String itemValueToSelect)
        {
            // Deselects the current item before selecting the match, because a ListControl can
            // hold several selected items; when no item matches, nothing new is selected.
            ListItem itemToSelect = control.Items.FindByValue(itemValueToSelect);
            control.SelectedItem.Selected = false;

            if (itemToSelect != null)
            {
                itemToSelect.Selected = true;
            }
        }

        /// <summary>
        /// Updates the label for default mapping values.
        /// </summary>
        /// <param name="mapping"></param>
        private void UpdateDefaultMappingLabels(UrgencyImpactMapping mapping)
        {
            // Reads Impact.Name, Urgency.Name and PriorityLabel, so the mapping must have been
            // loaded with those parts.
            uxLabel_DefaultMappingImpactName.Text = mapping.Impact.Name;
            uxLabel_DefaultMappingUrgencyName.Text = mapping.Urgency.Name;
            uxLabel_DefaultMappingPriorityName.Text = mapping.PriorityLabel;
        }

        /// <summary>
        /// Event handler for cancel button clicks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_MappingCancel_Click(object sender, EventArgs e)
        {
            // Leaves mapping mode by setting each panel explicitly rather than toggling, so the
            // page returns to the normal view whatever its current state.
            uxMappingSelect_Default.Visible = false;
            uxPlaceHolder_Advanced.Visible = true;
            uxPanel_Buttons.Visible = true;
            uxPanel_MappingButtons.Visible = false;
        }

        /// <summary>
        /// Handler for the selection of a default mapping.
        /// </summary>
        protected void uxMappingSelect_Default_SelectedMappingChanged()
        {
            // After a mapping is chosen the labels are updated and the picker closes; the button
            // panels are toggled, which undoes the toggle made when the link opened the picker.
            UpdateDefaultMappingLabels(uxMappingSelect_Default.SelectedMapping);

            uxMappingSelect_Default.Visible = false;
            uxPlaceHolder_Advanced.Visible = true;
            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingButtons.Visible = !uxPanel_MappingButtons.Visible;
        }

        /// <summary>
        /// Event handler for clicking the default mapping link button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxLinkButton_DefaultMapping_Click(object sender, EventArgs e)
        {
            // Each click flips all four panels, swapping the Advanced view and normal buttons with
            // the mapping picker and its cancel button.
            uxMappingSelect_Default.Visible = !uxMappingSelect_Default.Visible;
            uxPlaceHolder_Advanced.Visible = !uxPlaceHolder_Advanced.Visible;
            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingButtons.Visible = !uxPanel_MappingButtons.Visible;
        }

        #region Button Functions

        /// <summary>
        /// Handle a click of the cancel button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving and returns to the template list.
            Response.Redirect(ResolveUrl("WorkflowTemplates.aspx?menuid=hierarchyTemplates"));
        }

        /// <summary>
        /// Returns true only when the ID is positive and the service deletes without a constraint
        /// error; callers redirect only on true. A constraint failure shows a client alert, and
        /// other exceptions reach the caller.
        /// </summary>
        private bool DeleteTemplate(int id, bool removeChildren)
        {
            bool retVal = false;

            if (id > 0)
            {
                retVal = true;
                using (WorkflowTemplateProxyService service = new WorkflowTemplateProxyService())
                {
                    try
                    {
                        // The removeChildren flag selects whether child templates are deleted
                        // together with this one.
                        service.DeleteWorkflowTemplate(id, removeChildren);
                    }
                    catch (FenvoliaConstraintException)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, GetType(), "errorJS",
                            "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');", true);
                        retVal = false;
                    }
                }
            }
            return retVal;
        }

        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            // Deletes only this template; int.Parse throws if txtID is empty.
            bool retVal = this.DeleteTemplate(int.Parse(txtID.Value), false);

            if (retVal)
            {
                Response.Redirect(ResolveUrl("WorkflowTemplates.aspx?menuid=hierarchyTemplates"));
            }
        }

        protected void uxButton_DeleteNodeAndChildren_Click(object sender, EventArgs e)
        {
            // Deletes this template together with its children.
            bool retVal = this.DeleteTemplate(int.Parse(txtID.Value), true);

            if (retVal)
            {
                Response.Redirect(ResolveUrl("WorkflowTemplates.aspx?menuid=hierarchyTemplates"));
            }
        }

        /// <summary>
        /// Deletes only this node, as uxButton_Delete_Click does.
        /// </summary>
        protected void uxButton_DeleteSingleNode_Click(object sender, EventArgs e)
        {
            bool retVal = this.DeleteTemplate(int.Parse(txtID.Value), false);

            if (retVal)
            {
                Response.Redirect(ResolveUrl("WorkflowTemplates.aspx?menuid=hierarchyTemplates"));
            }
        }

        #endregion Button Functions 

        /// <summary>
        /// Handle submission of the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            // Builds the template from the controls and saves it. A missing route key stops the
            // save with an alert; a duplicate name shows the service's message instead of
            // redirecting.
            WorkflowTemplateData template = new WorkflowTemplateData();
            WorkflowTemplateProxyService workflowTemplatesService = null;

            string childID = Request.QueryString["ChildID"];
            string parentID = Request.QueryString["ParentID"];

            // An empty or "0" ID leaves template.ID unset, so the service treats the template as
            // new.
            if (txtID.Value != "" && txtID.Value != "0")
            {
                template.ID = int.Parse(txtID.Value);
            }

            // Handle Load-Balancing Routing Options
            if (rbRouteMethod.SelectedValue == "-1")
            {
                template.LoadBalancedRouteMethod = IncidentRouteMethod.Null;
            }
            else
            {
                template.LoadBalancedRouteMethod = (IncidentRouteMethod)Int32.Parse(this.rbRouteMethod.SelectedValue);

                // Group and location methods need a key, and a SelectedIndex of 0 (the
                // "Select...") or -1 (empty list) means none was chosen. Example: ByLocation with
                // "Select..." chosen shows "A location must be selected before continuing."
                if (template.LoadBalancedRouteMethod != IncidentRouteMethod.ByName
                    && template.LoadBalancedRouteMethod != IncidentRouteMethod.Null
                    && template.LoadBalancedRouteMethod != IncidentRouteMethod.BySkill
                    && this.ddlSelectKey.SelectedIndex <= 0)
                {
                    String connector = "";

                    if (template.LoadBalancedRouteMethod == IncidentRouteMethod.ByGroup)
                    {
                        connector = "group";
                    }
                    else if (template.LoadBalancedRouteMethod == IncidentRouteMethod.ByLocation
                        || template.LoadBalancedRouteMethod == IncidentRouteMethod.ByLocationBySkill)
                    {
                        connector = "location";
                    }

                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "selectRouteKeyJS", "<script language=\"JavaScript\">alert('A " + connector + " must be selected before continuing.');</script>");
                    return;
                }

                // Positions match LoadFieldValues: 2 is ByGroup, and 3 and 5 are the two location
                // methods; the key's value is parsed as the stored ID.
                if (rbRouteMethod.SelectedIndex == 2) // ByGroup is selected.
                {
                    template.LoadBalancedRouteGroupID = Int32.Parse(ddlSelectKey.SelectedValue);
                }
                else if (rbRouteMethod.SelectedIndex == 3
                    || rbRouteMethod.SelectedIndex == 5) // ByLocation is selected.
                {
                    template.LoadBalancedRouteLocationID = Int32.Parse(ddlSelectKey.SelectedValue);
                }
            } 

            // Handle Category
            if (!this.uxCategorySelect.CategoryID.Equals(0))
            {
                template.CategoryID = this.uxCategorySelect.CategoryID;
            }

            // Handle Assignee
            if (uxHiddenField_DefaultAssignee.Value != "" && uxHiddenField_DefaultAssignee.Value != "0")
            {
                template.AssigneeID = Int32.Parse(uxHiddenField_DefaultAssignee.Value);
            }

            // Handle Assignee Group
            if (uxHiddenField_DefaultGroupId.Value != "" && uxHiddenField_DefaultGroupId.Value != "0")
            {
                template.AssigneeGroupID = Int32.Parse(uxHiddenField_DefaultGroupId.Value);
            }

            // Handle Template Name
            template.Name = txtTemplateName.Text;

            template.DisplayCallScript = this.uxCheckBox_DisplayCallScript.Checked;
            template.IssueDescription = gwieIssueDescription.Html;
            template.IssueResolution = gwieIssueResolution.Html;
            template.ShortDescription = uxTextBox_ShortDescription.Text;
            template.Status = ddlDefaultIncidentStatus.SelectedIncidentStatus;
            template.Priority = Int32.Parse(ddlPriority.SelectedItem.Value);
            template.DefaultMapping = uxMappingSelect_Default.SelectedMapping;

            // Throws FormatException if the hidden Guid has been altered into something that is
            // not a Guid.
            template.Guid = new Guid(txtTemplateGuid.Value);

            try
            {
                // A non-numeric follow-up value is stored as 0 instead of stopping the save.
                template.DaysToFollowup = Int32.Parse(txtDaysToFollowup.Text);
            }
            catch
            {
                template.DaysToFollowup = 0;
            }

            //format tab options
            if (SysConfig.Global.EUDEnabled)
            {
                // The availability and append flags are set only to true; otherwise they keep the
                // data object's own default, except AvailableToCustomers, which is forced to false
                // when end-user display is off.
                if (rbAvailableToEndUsers.SelectedItem.Value == "1")
                {
                    template.AvailableToCustomers = true;
                }

                template.Header = uxEditor_Header.Html;
                template.Footer = uxEditor_Footer.Html;
            }
            else
            {
                template.AvailableToCustomers = false;
            }

            //availability options
            if (rbAvailableToSupportReps.SelectedItem.Value == "1")
            {
                template.AvailableToReps = true;
            }

            //other
            if (uxRadioButtonList_AppendText.SelectedItem.Value == "1")
            {
                template.AppendText = true;
            }

            // "None" has value "0", so an SLA is always sent, with 0 standing for no SLA.
            var sla = new ServiceLevelAgreement(int.Parse(ddlSLAType.SelectedValue));
            template.SLAID = sla.Identifier;

            if (txtDependencyID.Value.Trim() != "")
            {
                // A dependency ID that is not a number is stored as 0.
                try
                {
                    template.DependencyID = int.Parse(txtDependencyID.Value);
                }
                catch
                {
                    template.DependencyID = 0;
                }
            }

            try
            {
                workflowTemplatesService = new WorkflowTemplateProxyService();
                try
                {
                    // ChildID means inserting this template above that ID, ParentID means adding
                    // it as a child of that ID, and neither means a standalone template with
                    // parent -1.
                    int intParentID = -1;
                    TemplateCreationMethod creationMethod;
                    if (childID != null)
                    {
                        intParentID = Int32.Parse(childID);
                        creationMethod = TemplateCreationMethod.Insert;
                    }
                    else if (parentID != null)
                    {
                        intParentID = Int32.Parse(parentID);
                        creationMethod = TemplateCreationMethod.AddChild;
                    }
                    else
                    {
                        intParentID = -1;
                        creationMethod = TemplateCreationMethod.None;
                    }

                    // The returned ID is written back so that HandleSlaChange and any later
                    // postback use the saved template's ID.
                    txtID.Value = workflowTemplatesService.SaveWorkflowTemplate(template, creationMethod, intParentID).ToString();

                    // Incidents are updated only when the SLA differs from the one loaded, and the
                    // new value is recorded first so it is not handled twice.
                    if (originalSlaId.Value != ddlSLAType.SelectedValue)
                    {
                        originalSlaId.Value = ddlSLAType.SelectedValue;
                        this.HandleSlaChange(int.Parse(txtID.Value));
                    }
                }
                catch (InvalidCastException)
                {
                    // A cast failure in the creation-method path falls back to the single-argument
                    // save overload.
                    txtID.Value = workflowTemplatesService.SaveWorkflowTemplate(template).ToString();
                }
                // Response.Redirect ends the request by throwing, so the finally block below still
                // disposes the service.
                Response.Redirect(ResolveUrl("WorkflowTemplates.aspx?menuid=hierarchyTemplates"));
            }
            catch (DuplicateEntryException ex)
            {
                // Apostrophes become %27 and are restored by unescape in the browser, so the
                // message does not end the JavaScript string early.
                ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "duplicateEntryJS", "alert(unescape('" + ex.Message.Replace("'", "%27") + "'))", true);
            }
            finally
            {
                if (workflowTemplatesService != null) workflowTemplatesService.Dispose();
            }
        }

        /// <summary>
        /// Re-saves incidents using this template whose effective SLA no longer matches their SLA
        /// matrix, marking each with the SlaChanged escalation event.
        /// </summary>
        protected void HandleSlaChange(int intID)
        {
            //Update Non-Closed Incidents with this Workflowtemplate
            //if its sla doesnt match the selected one
            var incidentLoadSpan = new IncidentLoadSpan(false);
            // The load span brings in the SLA matrix, effective SLA, status, escalation data and
            // template SLA fields that the comparison and IncidentService.Save use.
            incidentLoadSpan.CurrentSlaMatrix.LoadAllProperties();
            incidentLoadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
            incidentLoadSpan.Number.Load = true;
            incidentLoadSpan.LastEscalationDate.Load = true;
            incidentLoadSpan.ModifiedBy.Load = true;
            incidentLoadSpan.ModifiedDate.Load = true;
            incidentLoadSpan.CreatedDate.Load = true;
            incidentLoadSpan.EffectiveSla.LoadAllProperties();
            incidentLoadSpan.EscalationEvent.Load = true;
            incidentLoadSpan.AutoRouteLevel.Load = true;
            incidentLoadSpan.Priority.Load = true;
            incidentLoadSpan.Template.ServiceLevelAgreement.Name.Load = true;
            incidentLoadSpan.SlaClosureNotificationStatus.Load = true;
            incidentLoadSpan.Source.Load = true;
            incidentLoadSpan.MissedEmergencyEscalationsCount.Load = true;
            incidentLoadSpan.EffectiveSla.Name.Load = true;
            incidentLoadSpan.Status.Type.Load = true;
            incidentLoadSpan.Status.Label.Load = true;
            incidentLoadSpan.Assignee.Load = true;

            // Combines the Closed, Invalid and Resolved status flags into one filter, which is
            // passed with the template to select the incidents.
            IncidentStatusTypes filter = IncidentStatusTypes.Closed;
            filter |= IncidentStatusTypes.Invalid;
            filter |= IncidentStatusTypes.Resolved;

            IncidentCollection incidents = IncidentCollectionService.Get(incidentLoadSpan, filter, new IncidentTemplate(intID));

                 foreach (Incident incident in incidents)
                 {
                     // Only incidents whose effective SLA still comes from the template, or whose
                     // template has no SLA, are touched, and then only if the matrix's effective
                     // SLA differs.
                     if (incident.Template.ServiceLevelAgreement == incident.EffectiveSla || incident.Template.ServiceLevelAgreement.IsNew)
                     {
                         if (incident.EffectiveSla != incident.CurrentSlaMatrix.EffectiveSla)
                         {
                             // The change is stamped with a new SupportRepresentative as modifier
                             // and the current server time.
                             incident.ModifiedBy = new SupportRepresentative();
                             incident.ModifiedDate = DateTime.Now;
                             incident.EscalationEvent = EscalationEvents.SlaChanged;
                             IncidentService.Save(incident);
                         }
                     }
                 }
        }

        /// <summary>
        /// Event handler when the category has been changed. It will display the
        /// correc category call script.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void CategorySelection_ValueChanged(object sender, Fenvolia.Common.userControls.CategorySelectionChangedEventArgs e)
        {
            // Shows or hides the call script option from the event's flag and unchecks it when
            // hidden, so Save never stores a checked option the user cannot see.
            var loadSpan = new CategoryLoadSpan(false);
            loadSpan.CallScript.Load = true;

            CategoryService.Get(e.SelectedCategoryID, loadSpan);

            var showCallScript = e.ShowCallScript;


            // Uses "inline" when showing, while LoadCategoryFieldValue uses an empty display value
            // for the same option.
            uxDiv_CallScriptOption.Style.Add(HtmlTextWriterStyle.Display, (showCallScript ? "inline" : "none"));

            if (!showCallScript)
            {
                uxCheckBox_DisplayCallScript.Checked = showCallScript;
            }
        }

        #endregion Methods 
    }
}
