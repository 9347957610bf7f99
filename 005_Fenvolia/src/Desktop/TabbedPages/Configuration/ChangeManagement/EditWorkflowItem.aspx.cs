/*
 * Edits one item of a change workflow hierarchy together with the change template that the item
 * points to. On the first request it loads the workflow definition named by the ID query value,
 * the item named by the Guid query value and that item's template. It keeps all three in a session
 * dictionary whose slot is keyed by a GUID held in view state, and fills the form from them. On
 * each postback the page reads them back from that dictionary, and HandlePostBack copies the form
 * into them during Page_Load, before any click handler runs. Save stores the template, places or
 * updates the item in the hierarchy, serializes the hierarchy and saves the definition. The delete
 * handlers either drop the item with its subtree or lift its children up a level, and they delete
 * the definition once no top-level items remain.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.Common.userControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Collections.Generic;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Exceptions;
using Telerik.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
	public partial class EditWorkflowItem : LicensedPageBase
	{
		#region Properties

		/// <summary>
		/// View-state key under which the page keeps the name of its own session slot. This is not
		/// itself a Session key.
		/// </summary>
		private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

		/// <summary>
		/// On first access this generates a GUID string and stores it in view state. The value
		/// travels with the page, so every postback of the same page instance resolves to the same
		/// Session slot, while another browser tab opening this page gets a separate slot.
		/// </summary>
		private string SessionKey
		{
			get
			{
			    // The type test also covers a missing entry, because a null value is not a string.
			    if (!(ViewState[SESSION_KEY] is string))
			    {
			        ViewState.Add(SESSION_KEY, Guid.NewGuid().ToString());
			    }
                return ViewState[SESSION_KEY] as string;
			}
		}

 		/// <summary>
 		/// Caches the session dictionary for the current request, so Session is read at most once
 		/// per request.
 		/// </summary>
 		private ListDictionary _sessionItems;
 		/// <summary>
 		/// Holds the page's working objects under the keys "CurrentWorkflowItem",
 		/// "CurrentWorkflowItemTemplate" and "CurrentWorkflowDefinition". Each postback relies on
 		/// finding them here.
 		/// </summary>
 		private ListDictionary SessionItems
		{
			get
			{
                if (_sessionItems == null)
				{
                    // When the session has expired or the key is new, an empty dictionary is
                    // created and stored. The typed getters below then find nothing and, on a
                    // postback, redirect to the session-expired page.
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

 		private WorkflowItem _currentWorkflowItem;
 		/// <summary>
 		/// Getter for the workflow item being edited. On the first request it looks up the item
 		/// from the Guid query value, or creates a new item when that value is absent, and stores
 		/// the result in the session dictionary. On a postback it reads the item back from the
 		/// dictionary. If the session entry is gone, it redirects with endResponse true, which ends
 		/// the request.
 		/// </summary>
 		private WorkflowItem CurrentWorkflowItem
		{
			get
			{
				if (_currentWorkflowItem == null)
				{
					if (!Page.IsPostBack)
					{
						if (Request.QueryString["Guid"] != null)
						{
                            // FindItem searches CurrentWorkflow's hierarchy, so reading this
                            // property also forces the definition to load. new Guid throws
                            // FormatException on a malformed query value.
                            if (CurrentWorkflow.WorkflowHierarchy.FindItem(new Guid(Request.QueryString["Guid"])) != null)
                            {
                                // Only when the item is found does the template get loaded. If the
                                // Guid is not found, the field stays null and null is stored in
                                // session below.
                                _currentWorkflowItem = CurrentWorkflow.WorkflowHierarchy.FindItem(new Guid(Request.QueryString["Guid"]));

                                // The load span names the related fields that
                                // ChangeTemplateService.Get fills: assignee and group names, the
                                // mapping's impact, urgency and priority, the SLA name, the status
                                // and change types, and the category call script. LoadFieldValues
                                // and its helpers read exactly these fields.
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
                                loadSpan.AssigneeGroup.GroupType.Load = true;

                                // The setter also writes the template into SessionItems, which is
                                // the only way CurrentWorkflowItemTemplate's getter can later find
                                // it.
                                CurrentWorkflowItemTemplate = ChangeTemplateService.Get(_currentWorkflowItem.TemplateId, loadSpan);
                            }
						}
						else
						{
							// A new item and an empty template are used when no Guid is given.
							// Page_Load and Save treat an item whose Guid equals Guid.Empty as not
							// yet part of the hierarchy.
							_currentWorkflowItem = new WorkflowItem();
						    CurrentWorkflowItemTemplate = new ChangeTemplate();
						}

					    // This stores even a null item. On the next postback the WorkflowItem type
					    // test then fails, and the user is sent to the session-expired page.
					    SessionItems["CurrentWorkflowItem"] = _currentWorkflowItem;
					}
                    else if (SessionItems["CurrentWorkflowItem"] is WorkflowItem)
                    {
                        _currentWorkflowItem = SessionItems["CurrentWorkflowItem"] as WorkflowItem;
                    }
                    else
                    {
                        // Passes the current path and query, URL-encoded, so the error page
                        // receives the URL of this page.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
				}

				return _currentWorkflowItem;
			}
			// Keeps the field and the session entry in step, so a later postback sees the same
			// object.
			set
			{
				_currentWorkflowItem = value;
			    SessionItems["CurrentWorkflowItem"] = _currentWorkflowItem;
			}
		}

		private ChangeTemplate _currentWorkflowItemTemplate;
		/// <summary>
		/// This getter has no first-request load of its own. It depends on CurrentWorkflowItem's
		/// getter having already stored the template through the setter, so CurrentWorkflowItem
		/// must be read first. Page_Load does this before LoadFieldValues. Otherwise an empty
		/// session entry redirects even on a first request.
		/// </summary>
		private ChangeTemplate CurrentWorkflowItemTemplate
		{
			get
			{
				if (_currentWorkflowItemTemplate == null)
				{
                    // The type test covers both a missing entry and a null entry.
                    if (SessionItems["CurrentWorkflowItemTemplate"] is ChangeTemplate)
                    {
                        _currentWorkflowItemTemplate = SessionItems["CurrentWorkflowItemTemplate"] as ChangeTemplate;
                    }
                    else
                    {
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }				
                }
				return _currentWorkflowItemTemplate;
			}
			set
			{
				_currentWorkflowItemTemplate = value;
			    SessionItems["CurrentWorkflowItemTemplate"] = _currentWorkflowItemTemplate;
			}
		}

		private ChangeWorkflowDefinition _currentWorkflow;
		/// <summary>
		/// Getter for the workflow definition. On the first request it loads the definition whose
		/// id is in the ID query value, or creates a new one when that value is absent. On a
		/// postback it reads the definition from session, so every hierarchy change made by Save or
		/// a delete acts on this one session copy.
		/// </summary>
		private ChangeWorkflowDefinition CurrentWorkflow
		{
			get
			{
				if (_currentWorkflow == null)
				{
					if (!Page.IsPostBack)
					{
                        // Int32.Parse throws when ID is not numeric. An ID value that is present
                        // but empty also throws.
                        if (Request.QueryString["ID"] != null)
                        {
                            _currentWorkflow = ChangeWorkflowDefinitionService.Get(Int32.Parse(Request.QueryString["ID"]), new ChangeWorkflowDefinitionLoadSpan(true));
                        }
						else
						{
							// A new definition has IsNew set, and LoadDependsOnTreeView relies on
							// that to hide the depends-on tree.
							_currentWorkflow = new ChangeWorkflowDefinition();
						}
                        
						// Stored so that postbacks, which skip the query-string path, can find the
						// definition.
						SessionItems["CurrentWorkflowDefinition"] = _currentWorkflow;
					}
                    else if (SessionItems["CurrentWorkflowDefinition"] is ChangeWorkflowDefinition)
                    {
                        _currentWorkflow = SessionItems["CurrentWorkflowDefinition"] as ChangeWorkflowDefinition;
                    }
                    else
                    {
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }
				return _currentWorkflow;
			}
			set
			{
				_currentWorkflow = value;
			    SessionItems["CurrentWorkflowDefinition"] = _currentWorkflow;
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// The first request builds the lookup lists and fills the form. Every postback instead
		/// copies the form into the session objects, and this happens before the button and list
		/// event handlers that read them.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
			{
				// The status, change-type and SLA lists are bound here, before LoadFieldValues.
				// Otherwise its selections and its FindByValue call would find no items. The
				// loaders preselect the system defaults, and LoadFieldValues overrides those for
				// an existing item.
				LoadCustomStatuses();
				LoadChangeTypes();
				LoadSLAs();
                LoadDependsOnTreeView();

                // The skill-based route options, values 4 and 5, exist only when categories are
                // enabled. For that reason LoadFieldValues falls back to index 0 for those route
                // methods when categories are disabled.
                if (!SysConfig.Incident.Categories.Enabled)
                {
                    uxDiv_Category.Visible = false;
                }
                else
                {
                    rbRouteMethod.Items.Add(new ListItem("By Skill", "4"));
                    rbRouteMethod.Items.Add(new ListItem("By Location By Skill", "5"));
                }

                // For a new item the form shows the system default mapping, and its id goes into
                // the hidden field that HandlePostBack parses on every postback.
                if (CurrentWorkflowItem.Guid == Guid.Empty)
                {
                    UpdateDefaultMappingLabels(SysConfig.Change.DefaultMapping);
                    uxHiddenField_DefaultMapping.Value = SysConfig.Change.DefaultMapping.Identifier.ToString();
                    if(!SysConfig.Global.EUDEnabled)
                    {
                        uxPageViewFormat.Visible = false;
                        // The tab at index 2 is hidden together with uxPageViewFormat, so this
                        // depends on the order of tabs in the markup.
                        uxRadTabStrip.Tabs[2].Visible = false;
                    }
                }
				else
				{
					// Only existing items get their saved values loaded and the delete button
					// shown.
					LoadFieldValues();
					uxButton_Delete.Visible = true;
				}      

				// A SelectedGuid value means the new item is being placed relative to a selected
				// tree item, as Save's placement logic shows.
				if(Request.QueryString["SelectedGuid"] != null)
				{
					// hide the availability and call script stuff
					uxPlaceHolder_Availability.Visible = false;
					uxDiv_CallScriptOption.Visible = false;
				}
                
                // A Level above 0 hides the same sections plus the format tab. Int32.Parse throws
                // on a non-numeric Level.
                if(Request.QueryString["Level"] != null &&  Int32.Parse(Request.QueryString["Level"]) > 0)
                {
                    uxDiv_CallScriptOption.Visible = false;
                    uxPlaceHolder_Availability.Visible = false;
                    uxPageViewFormat.Visible = false;
                    uxRadTabStrip.Tabs[2].Visible = false;
                }

                // LoadFieldValues has already copied an existing template's Guid into this field.
                // A new item gets a fresh GUID, which Save later assigns to the template, so
                // attachments uploaded before the first save are tied to the same GUID.
                if(string.IsNullOrEmpty(txtTemplateGuid.Value))
                {
                   txtTemplateGuid.Value = Guid.NewGuid().ToString();
                }

                string source = string.Empty;
                // Example: with application path "/app" and GUID g, the source is
                // "/app/Common/Pages/Attachments.aspx?AttachmentType=<type number>&Guid=g".
                // TrimEnd('/') turns a root path "/" into "", which avoids a double slash.
                source = Request.ApplicationPath.TrimEnd('/') + "/Common/Pages/Attachments.aspx?AttachmentType="+ ((int)Fenvolia.cSupport.Web.AttachmentTypes.ChangeTemplate).ToString() + "&Guid=" + txtTemplateGuid.Value;   
                ifraAttachments.Attributes["src"] = source;
			}
			else
				HandlePostBack();		
		}

        /// <summary>
        /// Builds the tree that picks the item this one depends on. Nodes that may not be picked
        /// are disabled: the item itself, and either its ancestors or the selected insertion point
        /// and its ancestors. A "(none)" entry is added at the top.
        /// </summary>
        private void LoadDependsOnTreeView()
        {
            // A workflow that has not been saved yet shows no dependency choice. The assignee
            // block gets top padding to take the hidden tree's place.
            if (CurrentWorkflow.IsNew)
            {
                uxDiv_DependsOn.Visible = false;
                uxDiv_Assignee.Style[HtmlTextWriterStyle.PaddingTop] = "10px";
            }
            else if(Request.QueryString["ParentGuid"] == string.Empty && Request.QueryString["Level"] != null && Int32.Parse(Request.QueryString["Level"]) == 0 )
            {

                // Also reached when ParentGuid is present but empty and Level parses to 0. A
                // missing ParentGuid is null, which does not equal string.Empty, so in that case
                // the tree is still built.
                uxDiv_DependsOn.Visible = false;
                uxDiv_Assignee.Style[HtmlTextWriterStyle.PaddingTop] = "10px";
            }
            else 
            {
                // Each top-level item becomes a root node, and AddItemToTree recursively adds its
                // whole subtree.
                foreach (WorkflowItem item in CurrentWorkflow.WorkflowHierarchy.Items)
                {
                    RadTreeNode parent = new RadTreeNode();
                    AddItemToTree(parent, item);
                    uxTreeView_DependsOn.Nodes.Add(parent);
                }

                if (CurrentWorkflowItem.Guid != Guid.Empty)
                {
                    // Starts from the current item's parent and climbs to the root, disabling each
                    // ancestor. The item's own node was already disabled in AddItemToTree. The
                    // item is found here because the tree was just built from the same hierarchy.
                    for (RadTreeNode node = uxTreeView_DependsOn.FindNodeByValue(CurrentWorkflowItem.Guid.ToString()).ParentNode; node != null; node = node.ParentNode)
                    {
                        node.Enabled = false;
                    }
                }
                else if (Request.QueryString["SelectedGuid"] != null)
                {
                    // Starts at the selected node itself, so both the insertion point and every
                    // node above it are disabled.
                    for (RadTreeNode node = uxTreeView_DependsOn.FindNodeByValue(Request.QueryString["SelectedGuid"]); node != null; node = node.ParentNode)
                    {
                        node.Enabled = false;
                    }
                }

                // The "(none)" node is inserted after the tree is built, so it ends up as the
                // first root. Its value is empty, and HandlePostBack stores Guid.Empty when the
                // depends-on hidden field is empty.
                uxTreeView_DependsOn.Nodes.Insert(0, new RadTreeNode("(none)", ""));
            }
        }

        /// <summary>
        /// Depth-first copy of one hierarchy item and its descendants into tree nodes. The value is
        /// the item's GUID string, so FindNodeByValue can locate nodes later.
        /// </summary>
        private void AddItemToTree(RadTreeNode node, WorkflowItem item)
        {
            node.Text = item.Name;
            node.Value = item.Guid.ToString();
            node.Expanded = true;

            // For a new item CurrentWorkflowItem.Guid is Guid.Empty, so only a node with that GUID
            // would match this test.
            if (node.Value == CurrentWorkflowItem.Guid.ToString())
            {
                node.Enabled = false;
            }

            foreach (WorkflowItem child in item.ChildItems)
            {
                RadTreeNode childNode = new RadTreeNode();
                AddItemToTree(childNode, child);
                node.Nodes.Add(childNode);
            }
        }

		/// <summary>
		/// Runs on every postback, not only on Save, so the session item and template always mirror
		/// the form. Ids and intervals go through Int32.Parse, which throws on non-numeric text. An
		/// empty mapping hidden field also throws.
		/// </summary>
		private void HandlePostBack()
		{
			// set up the current item that will be stored in this dictionary
			CurrentWorkflowItem.Name = uxTextBox_Name.Text.Trim();
            CurrentWorkflowItemTemplate.Name = CurrentWorkflowItem.Name;
			// Related entities are referenced by identifier only. The category id comes from the
			// category selector control.
			CurrentWorkflowItemTemplate.Category = new Category(this.uxCategorySelect.CategoryID);
			CurrentWorkflowItemTemplate.DisplayCallScript = this.uxCheckBox_DisplayCallScript.Checked;
			CurrentWorkflowItemTemplate.Reason = uxTextBox_Reason.Text.Trim();
			CurrentWorkflowItemTemplate.Description = uxEditor_Description.Html;
			CurrentWorkflowItemTemplate.Results = uxEditor_Results.Html;
			// An empty hidden field maps to id 0, the same id that Save assigns when the assignee
			// option is not 2.
			CurrentWorkflowItemTemplate.Assignee = string.IsNullOrEmpty(uxHiddenField_DefaultAssignee.Value) ? new SupportRepresentative(0) : new SupportRepresentative(Int32.Parse(uxHiddenField_DefaultAssignee.Value));
			CurrentWorkflowItemTemplate.AssigneeGroup = string.IsNullOrEmpty(uxHiddenField_DefaultGroupId.Value) ? new Group(0) : new Group(Int32.Parse(uxHiddenField_DefaultGroupId.Value));
			// Casts the radio index straight to DefaultAssignee, so the list order must match the
			// enum's numeric order. LoadAssigneeFields does the reverse cast.
			CurrentWorkflowItemTemplate.DefaultAssigneeOption = (DefaultAssignee)uxRadioButtonList_DefaultAssignee.SelectedIndex;
			CurrentWorkflowItemTemplate.DefaultStatus = new ChangeStatus(uxStatusList_DefaultStatus.SelectedChangeStatus.Identifier);
			CurrentWorkflowItemTemplate.DefaultChangeType = new CustomChangeType(uxChangeList_DefaultChangeType.SelectedCustomChangeType.Identifier);
			CurrentWorkflowItemTemplate.DefaultMapping = new UrgencyImpactMapping(Int32.Parse(uxHiddenField_DefaultMapping.Value));
			// Index 0 means true. LoadFieldValues maps true to 0 and false to 1, so the two
			// methods round-trip.
			CurrentWorkflowItemTemplate.AvailableToCustomers = (uxRadioButtonList_AvailableToEndUsers.SelectedIndex == 0);
			CurrentWorkflowItemTemplate.AvailableToReps = (uxRadioButtonList_AvailableToReps.SelectedIndex == 0);
			CurrentWorkflowItemTemplate.AppendText = (uxRadioButtonList_AppendText.SelectedIndex == 0);
			// The "None" entry that LoadSLAs inserts has value "0", so choosing it stores SLA id
			// 0.
			CurrentWorkflowItemTemplate.ServiceLevelAgreement = new ServiceLevelAgreement(Int32.Parse(uxDropDownList_CustomSLA.SelectedValue));

			// Both an empty field and an all-zero GUID mean no dependency. A malformed value
			// throws FormatException.
			if (!String.IsNullOrEmpty(uxHiddenField_DependsOnGuid.Value) && new Guid(uxHiddenField_DependsOnGuid.Value) != Guid.Empty)
				CurrentWorkflowItem.DependsUponWorkflowItemGuid = new Guid(uxHiddenField_DependsOnGuid.Value);
			else
				CurrentWorkflowItem.DependsUponWorkflowItemGuid = Guid.Empty;

			// Example: "3" stores 3, and an empty box stores 0. LoadFieldValues leaves the box
			// blank for 0, so a blank box round-trips.
			if (!String.IsNullOrEmpty(uxTextBox_DueDate.Text))
				CurrentWorkflowItemTemplate.DefaultDueInterval = Int32.Parse(uxTextBox_DueDate.Text);
			else
				CurrentWorkflowItemTemplate.DefaultDueInterval = 0;

			if (!String.IsNullOrEmpty(uxTextBox_ReviewDate.Text))
				CurrentWorkflowItemTemplate.DefaultReviewInterval = Int32.Parse(uxTextBox_ReviewDate.Text);
			else
				CurrentWorkflowItemTemplate.DefaultReviewInterval = 0;

			if (!String.IsNullOrEmpty(uxTextBox_ScheduleDate.Text))
				CurrentWorkflowItemTemplate.DefaultScheduledImplementationInterval = Int32.Parse(uxTextBox_ScheduleDate.Text);
			else
				CurrentWorkflowItemTemplate.DefaultScheduledImplementationInterval = 0;

            // "-1" stands for IncidentRouteMethod.Null. Every other value is cast directly, so
            // each list item's value must equal the enum's numeric value.
            if (rbRouteMethod.SelectedValue == "-1")
            {
                CurrentWorkflowItemTemplate.RouteMethod = IncidentRouteMethod.Null;
            }
            else
            {
                CurrentWorkflowItemTemplate.RouteMethod = (IncidentRouteMethod)Int32.Parse(rbRouteMethod.SelectedValue);
            }
		}

		/// <summary>
		/// Runs after HandlePostBack has copied the form. The steps are: reset the assignee unless
		/// option 2 is chosen, set the route group or location, save the template, link it to the
		/// item, place or update the item in the hierarchy, serialize, save the definition and
		/// redirect. A duplicate template name shows an alert instead.
		/// </summary>
		protected void uxButton_Save_Click(object sender, EventArgs e)
		{
			try
			{
                // This hierarchy object is the one held by the session copy of the definition, and
                // it is modified in place below.
                ChangeWorkflowHierarchy workflowHierarchy = this.CurrentWorkflow.WorkflowHierarchy;

				// Only option 2 keeps an explicitly chosen representative and group. Every other
				// option stores id 0 for both.
				if (uxRadioButtonList_DefaultAssignee.SelectedIndex != 2)
				{
					CurrentWorkflowItemTemplate.Assignee = new SupportRepresentative(0);
					CurrentWorkflowItemTemplate.AssigneeGroup = new Group(0);
				}

                //if route method is by group
                if (rbRouteMethod.SelectedIndex == 2)
                {
                    //set the group
                    this.CurrentWorkflowItemTemplate.LoadBalancedRouteGroup = new Group(Int32.Parse(ddlSelectKey.SelectedValue));
                }
                //if route method is by location or by location skills
                else if (rbRouteMethod.SelectedIndex == 3 || rbRouteMethod.SelectedIndex == 5)
                {
                    //set the location
                    this.CurrentWorkflowItemTemplate.LoadBalancedRouteLocation = new Location(Int32.Parse(ddlSelectKey.SelectedValue));
                }

				// set the workflow template flag 
				CurrentWorkflowItemTemplate.IsWorkflowTemplate = true;
                // Header and footer are saved only when EUD is enabled. Otherwise the template
                // keeps its current values.
                if (SysConfig.Global.EUDEnabled)
                {
                    CurrentWorkflowItemTemplate.Header = uxEditor_Header.Html;
                    CurrentWorkflowItemTemplate.Footer = uxEditor_Footer.Html;
                }

                // Uses the GUID shown to the attachments frame. The following Save passes true
                // when Level is missing or "0", or when ParentGuid is present and empty.
                CurrentWorkflowItemTemplate.Guid = new Guid(txtTemplateGuid.Value);

				// save the template/workflow item
				ChangeTemplateService.Save(this.CurrentWorkflowItemTemplate, Request.QueryString["Level"] == null || Request.QueryString["Level"] == "0" || (Request.QueryString["ParentGuid"] != null && Request.QueryString["ParentGuid"] == "")); 
				// Takes the template's Identifier after the save, so the item stores the id of the
				// template just written.
				CurrentWorkflowItem.TemplateId = CurrentWorkflowItemTemplate.Identifier;

				// save the workflow item
                if (CurrentWorkflowItem.Guid == Guid.Empty)
                {
                    // A new item gets its GUID only now. With SelectedGuid and ParentGuid it takes
                    // the selected item's slot and adopts it as a child. With only SelectedGuid it
                    // is appended under the selected item. With neither it is appended to the top
                    // level.
                    CurrentWorkflowItem.Guid = Guid.NewGuid();

                    if (Request.QueryString["SelectedGuid"] != null)
                    {
                        if (Request.QueryString["ParentGuid"] != null)
                        {
                            // if an item is selected in the tree and there is a parent guid then the new item is inserted above the selected item
                            WorkflowItem selectedItem = workflowHierarchy.FindItem(new Guid(Request.QueryString["SelectedGuid"]));
                            // An empty ParentGuid means the selected item is at the top level, so
                            // no parent is looked up.
                            WorkflowItem parentOfSelectedItem = Request.QueryString["ParentGuid"] == "" ? null : workflowHierarchy.FindItem(new Guid(Request.QueryString["ParentGuid"]));

                            
                            // if there is a parent item then the new item takes the selected item's place and the selected item becomes its child.
                            if (parentOfSelectedItem != null)
                            {
                                // Example: the parent's children are [A, B, C] and B is selected,
                                // so the index is 1. The new item gets B as a child, removing B
                                // leaves [A, C], and inserting at 1 gives [A, New, C]. The index
                                // is taken before the removal so the new item lands in B's old
                                // slot.
                                int index = parentOfSelectedItem.ChildItems.IndexOf(selectedItem);
                                CurrentWorkflowItem.ChildItems.Add(selectedItem);
                                parentOfSelectedItem.ChildItems.Remove(selectedItem);
                                parentOfSelectedItem.ChildItems.Insert(index, CurrentWorkflowItem);
                            }
                            else // if you're adding to the top level, move the top level to below the selected item and make the new item the top level item
                            {
                                // The selected top-level item moves under the new item, which takes
                                // its place; the other top-level items stay where they are.
                                int index = workflowHierarchy.Items.IndexOf(selectedItem);
                                // Example: the top level is [X, Y] and X is selected. It becomes
                                // [New, Y], with X now the child of New.
                                CurrentWorkflowItem.ChildItems.Add(selectedItem);
                                workflowHierarchy.Items.Remove(selectedItem);
                                workflowHierarchy.Items.Insert(index, CurrentWorkflowItem);
                            }
                        }
                        else
                        {
                            // if an item is selected in the tree and there is no parent guid add it as a child of the selected item.
                            workflowHierarchy.FindItem(new Guid(Request.QueryString["SelectedGuid"])).ChildItems.Add(CurrentWorkflowItem);
                        }
                    }
                    else
                    {
                        // With nothing selected, the new item goes to the end of the top-level
                        // list.
                        workflowHierarchy.Items.Add(CurrentWorkflowItem);
                    }
                }
                else
                {
                    // An existing item is updated in place in the hierarchy. Its position and
                    // children stay as they are.
                    UpdateCurrentWorkflowItem(workflowHierarchy.FindItem(CurrentWorkflowItem.Guid));
                }
                 
                // The definition is saved with the hierarchy in this serialized form, so the
                // changes made above must be serialized before the save.
                CurrentWorkflow.Workflow = workflowHierarchy.Serialize();
                    
                ChangeWorkflowDefinitionService.Save(CurrentWorkflow);
                Response.Redirect(ResolveUrl("WorkflowTemplates.aspx?menuid=changeHierarchyTemplates"));
			}
            catch (DuplicateEntryException ex)
            {
                // JavaScriptStringEncode escapes quotes in the name, so a name containing an
                // apostrophe does not break the alert's string literal.
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS", string.Format("alert('A change template with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name")))), true);
            }
		}

        /// <summary>
        /// Copies only the name, the dependency and the template id onto the hierarchy's copy of
        /// the item. Its position and children are untouched.
        /// </summary>
        private void UpdateCurrentWorkflowItem(WorkflowItem workflowItem)
        {
            workflowItem.Name = CurrentWorkflowItem.Name;
            workflowItem.DependsUponWorkflowItemGuid = CurrentWorkflowItem.DependsUponWorkflowItemGuid;
            workflowItem.TemplateId = CurrentWorkflowItem.TemplateId;
        }

		/// <summary>
		/// Leaves without saving. The session dictionary is left as it is.
		/// </summary>
		protected void uxButton_Cancel_Click(object sender, EventArgs e)
		{
			Response.Redirect(ResolveUrl("WorkflowTemplates.aspx?menuid=changeHierarchyTemplates"));
		}

		/// <summary>
		/// Deletes the item with its whole subtree, unless IsActive reports that the item is in
		/// use. The constraint exception is thrown and caught within this method to show the alert.
		/// </summary>
		protected void uxButton_Delete_Click(object sender, EventArgs e)
		{
            try
            {
                if(!IsActive())
                {
                    DeleteHierarchyNode();
                }
                else
                {
                    throw new FenvoliaConstraintException();
                }
            }
            catch (FenvoliaConstraintException)
            {
                // RegisterClientScriptBlock registers a given type and key once per request, so
                // this reused key still yields one alert.
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS", string.Format("alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');"), true);
                return;
            }
		}

		/// <summary>
		/// Same path as uxButton_Delete_Click: checks IsActive, then removes the item with its
		/// subtree or shows the in-use alert.
		/// </summary>
		protected void uxButton_DeleteNodeAndChildren_Click(object sender, EventArgs e)
		{
            try
            {
                if (!IsActive())
                {
                    DeleteHierarchyNode();
                }
                else
                {
                    throw new FenvoliaConstraintException();
                }
            }
            catch (FenvoliaConstraintException)
            {
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS", string.Format("alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');"), true);
                return;
            }		
        }

        /// <summary>
        /// Like the subtree delete, except that RemoveWorkflowItemKeepChildren moves the deleted
        /// item's children into the list that held it instead of deleting them.
        /// </summary>
        protected void uxButton_DeleteSingleNode_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsActive())
                {
                    ChangeWorkflowDefinition workflow = this.CurrentWorkflow;
                    ChangeWorkflowHierarchy workflowHierarchy = workflow.WorkflowHierarchy;

                    // remove the workflow hierarchy node
                    WorkflowItem workflowItemToDelete = workflow.WorkflowHierarchy.FindItem(CurrentWorkflowItem.Guid);
                    RemoveWorkflowItemKeepChildren(workflowItemToDelete.Guid, workflowHierarchy.Items);

                    workflow.Workflow = workflowHierarchy.Serialize();

                    // When nothing is left at the top level, the whole definition is deleted
                    // instead of saved.
                    if (workflow.WorkflowHierarchy.Items.Count == 0)
                    {
                        ChangeWorkflowDefinitionService.Delete(workflow);
                    }
                    else
                    {
                        ChangeWorkflowDefinitionService.Save(workflow);
                    }

                    // Redirects to the listing page after the delete or the save.
                    Response.Redirect("WorkflowTemplates.aspx?menuid=changeHierarchyTemplates");
                }
                else
                {
                    throw new FenvoliaConstraintException();
                }
            }
            catch (FenvoliaConstraintException)
            {
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateEntryJS", string.Format("alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');"), true);
                return;
            }		
        }

        /// <summary>
        /// Looks up a ChangeWorkflow by this item's GUID. It returns true when the service returns
        /// one that is not new, and the delete handlers refuse to delete in that case.
        /// </summary>
        private bool IsActive()
        {
            ChangeWorkflowLoadSpan loadSpan = new ChangeWorkflowLoadSpan(true);
            ChangeWorkflow workflow = ChangeWorkflowService.GetByGuid(CurrentWorkflowItem.Guid, loadSpan);
            return !workflow.IsNew;   
        }

        /// <summary>
        /// Removes the current item and its subtree, including their templates. It then writes the
        /// serialized hierarchy into the definition and deletes or saves the definition, depending
        /// on whether any top-level items remain.
        /// </summary>
        private void DeleteHierarchyNode()
        {
            ChangeWorkflowDefinition workflow = this.CurrentWorkflow;
            ChangeWorkflowHierarchy workflowHierarchy = workflow.WorkflowHierarchy;

            // remove the workflow hierarchy node
            WorkflowItem workflowItemToDelete = workflow.WorkflowHierarchy.FindItem(CurrentWorkflowItem.Guid);
            RemoveWorkflowItem(workflowItemToDelete.Guid, workflowHierarchy.Items);
            
            workflow.Workflow = workflowHierarchy.Serialize();
            if (workflow.WorkflowHierarchy.Items.Count == 0)
            {
                ChangeWorkflowDefinitionService.Delete(workflow);
            }
            else
            {
                ChangeWorkflowDefinitionService.Save(workflow);
            }

            Response.Redirect("WorkflowTemplates.aspx?menuid=changeHierarchyTemplates");
        }

        /// <summary>
        /// Recursive search through one level of the hierarchy. It loops over a ToArray copy, so
        /// removing from items during the loop is allowed. A matching item has its descendants'
        /// templates and its own template deleted and is then removed. Every other item has any
        /// dependency on the deleted GUID cleared before the search goes on into its children.
        /// </summary>
        private void RemoveWorkflowItem(Guid itemToDeleteGuid, List<WorkflowItem> items)
        {
            foreach (WorkflowItem item in items.ToArray())
            {
                if (item.Guid == itemToDeleteGuid)
                {
                    // delete children and child templates
                    DeleteChildrenTemplates(item.ChildItems);

                    // remove this item's template
                    ChangeTemplateService.Delete(new ChangeTemplate(item.TemplateId));

                    // ensure that this item's WorkflowItem gets deleted
                    items.Remove(item);
                    // The loop runs over a copy, so it goes on to the later siblings, which may
                    // depend on the deleted item.
                    continue;
                }

                // Example: A has children [B, C] and C depends on B. Deleting B clears C's
                // dependency, so C keeps no reference to the removed item.
                if (item.DependsUponWorkflowItemGuid == itemToDeleteGuid)
                    item.DependsUponWorkflowItemGuid = Guid.Empty;

                RemoveWorkflowItem(itemToDeleteGuid, item.ChildItems);
            }
        }

        /// <summary>
        /// Post-order walk: each item's descendants lose their templates before the item's own
        /// template is deleted. The item objects themselves vanish when their top ancestor is
        /// removed from its list.
        /// </summary>
        private void DeleteChildrenTemplates(List<WorkflowItem> list)
        {
            foreach (WorkflowItem item in list)
            {
                DeleteChildrenTemplates(item.ChildItems);
                ChangeTemplateService.Delete(new ChangeTemplate(item.TemplateId));
            }
        }

        /// <summary>
        /// Works like RemoveWorkflowItem, but the deleted item's children move up a level, into
        /// the list that held it, instead of being deleted.
        /// </summary>
        private void RemoveWorkflowItemKeepChildren(Guid itemToDeleteGuid, List<WorkflowItem> items)
        {
            // Example: [A, B(C, D), E] with B deleted becomes [A, E, C, D], because AddRange
            // appends the children at the end rather than at B's position. Items appended this way
            // are not part of the copy that this loop is walking.
            foreach (WorkflowItem item in items.ToArray())
            {
                if (item.Guid == itemToDeleteGuid)
                {
                    items.AddRange(item.ChildItems);

                    // remove this item's template
                    ChangeTemplateService.Delete(new ChangeTemplate(item.TemplateId));

                    // ensure that this item's WorkflowItem gets deleted
                    items.Remove(item);
                    // The loop runs over a copy, so it goes on to the later siblings, which may
                    // depend on the deleted item.
                    continue;
                }

                if (item.DependsUponWorkflowItemGuid == itemToDeleteGuid)
                    item.DependsUponWorkflowItemGuid = Guid.Empty;

                RemoveWorkflowItemKeepChildren(itemToDeleteGuid, item.ChildItems);
            }
        }

		/// <summary>
		/// Fills the form from the session item and template. It runs only on the first request for
		/// an existing item. Every field here has a counterpart in HandlePostBack that reads it
		/// back.
		/// </summary>
		private void LoadFieldValues()
		{
			uxTextBox_Name.Text = CurrentWorkflowItemTemplate.Name;
			uxTextBox_Reason.Text = CurrentWorkflowItemTemplate.Reason;
			uxEditor_Description.Html = CurrentWorkflowItemTemplate.Description;
            uxEditor_Results.Html = CurrentWorkflowItemTemplate.Results;
            // Set to "true" when the item has children and to empty otherwise, for use by the
            // page's markup.
            uxHiddenField_HasChildren.Value = CurrentWorkflowItem.ChildItems.Count > 0 ? "true" : "";			
            if(SysConfig.Global.EUDEnabled)
			{
                if (!string.IsNullOrEmpty(CurrentWorkflowItemTemplate.Header))
                {
                    uxEditor_Header.Html = CurrentWorkflowItemTemplate.Header;
                }

                if (!string.IsNullOrEmpty(CurrentWorkflowItemTemplate.Footer))
                {
                    uxEditor_Footer.Html = CurrentWorkflowItemTemplate.Footer;
                }
			}
            // Guid.ToString always returns 36 characters, so this copies the template's Guid even
            // when it is Guid.Empty. Page_Load's emptiness check then keeps that value instead of
            // generating a new one.
            if (!string.IsNullOrEmpty(CurrentWorkflowItemTemplate.Guid.ToString()))
            {
                txtTemplateGuid.Value = CurrentWorkflowItemTemplate.Guid.ToString();

            }
			// Category, assignee and dependency fields each load from the session objects through
			// their own helpers. The mapping grid command and the route change also call these
			// helpers.
			LoadCategoryFields();
			LoadAssigneeFields();
			LoadDependsOnFields();

			uxStatusList_DefaultStatus.SelectedChangeStatus = CurrentWorkflowItemTemplate.DefaultStatus;

			uxChangeList_DefaultChangeType.SelectedCustomChangeType = CurrentWorkflowItemTemplate.DefaultChangeType;

			UpdateDefaultMappingLabels(CurrentWorkflowItemTemplate.DefaultMapping);
			uxHiddenField_DefaultMapping.Value = CurrentWorkflowItemTemplate.DefaultMapping.Identifier.ToString();

			// True maps to index 0 and false to index 1, the reverse of HandlePostBack's index-0
			// test.
			uxRadioButtonList_AvailableToEndUsers.SelectedIndex = CurrentWorkflowItemTemplate.AvailableToCustomers ? 0 : 1;
			uxRadioButtonList_AvailableToReps.SelectedIndex = CurrentWorkflowItemTemplate.AvailableToReps ? 0 : 1;
			uxRadioButtonList_AppendText.SelectedIndex = CurrentWorkflowItemTemplate.AppendText ? 0 : 1;

			// An interval of 0 leaves the box blank. HandlePostBack turns a blank box back into 0.
			if (CurrentWorkflowItemTemplate.DefaultDueInterval != 0)
				uxTextBox_DueDate.Text = CurrentWorkflowItemTemplate.DefaultDueInterval.ToString();

			if (CurrentWorkflowItemTemplate.DefaultReviewInterval != 0)
				uxTextBox_ReviewDate.Text = CurrentWorkflowItemTemplate.DefaultReviewInterval.ToString();

			if (CurrentWorkflowItemTemplate.DefaultScheduledImplementationInterval != 0)
				uxTextBox_ScheduleDate.Text = CurrentWorkflowItemTemplate.DefaultScheduledImplementationInterval.ToString();

			// When the template's SLA is not in the bound list, an item is added from the
			// template's SLA name and id so that it can still be shown selected. An id of 0 finds
			// the "None" entry.
			ListItem serviceLevelAgreementsItem = uxDropDownList_CustomSLA.Items.FindByValue(CurrentWorkflowItemTemplate.ServiceLevelAgreement.Identifier.ToString());
			if (serviceLevelAgreementsItem == null)
			{
				serviceLevelAgreementsItem = new ListItem(CurrentWorkflowItemTemplate.ServiceLevelAgreement.Name, CurrentWorkflowItemTemplate.ServiceLevelAgreement.Identifier.ToString());
				uxDropDownList_CustomSLA.Items.Add(serviceLevelAgreementsItem);
			}

			// ClearSelection comes first because a DropDownList throws when more than one item is
			// marked selected.
			uxDropDownList_CustomSLA.ClearSelection();
			serviceLevelAgreementsItem.Selected = true;

            // Maps the route method to a radio index: Null 0, ByName 1, ByGroup 2, ByLocation 3,
            // BySkill 4, ByLocationBySkill 5. Indexes 4 and 5 exist only when categories are
            // enabled, so those methods fall back to 0 otherwise. Any other value leaves the
            // selection unchanged.
            if (CurrentWorkflowItemTemplate.RouteMethod == IncidentRouteMethod.Null)
            {
                rbRouteMethod.SelectedIndex = 0;
            }
            else if (CurrentWorkflowItemTemplate.RouteMethod == IncidentRouteMethod.ByName)
            {
                rbRouteMethod.SelectedIndex = 1;
            }
            else if (CurrentWorkflowItemTemplate.RouteMethod == IncidentRouteMethod.ByGroup)
            {
                lblSelectKey.Text = "Group:";
                
                rbRouteMethod.SelectedIndex = 2;
                LoadGroupList();
                // The group list must already be loaded before its selection can be set from the
                // template's route group id.
                SetSelectedListItem(ddlSelectKey, CurrentWorkflowItemTemplate.LoadBalancedRouteGroup.Identifier.ToString());
            }
            else if (CurrentWorkflowItemTemplate.RouteMethod == IncidentRouteMethod.ByLocation)
            {
                lblSelectKey.Text = "Default Location:";

                rbRouteMethod.SelectedIndex = 3;
                LoadLocationList();
                SetSelectedListItem(ddlSelectKey, CurrentWorkflowItemTemplate.LoadBalancedRouteLocation.Identifier.ToString());
            }

            else if (CurrentWorkflowItemTemplate.RouteMethod == IncidentRouteMethod.BySkill)
            {
                if (!SysConfig.Incident.Categories.Enabled)
                    rbRouteMethod.SelectedIndex = 0;
                else
                    rbRouteMethod.SelectedIndex = 4;
            }
            else if (CurrentWorkflowItemTemplate.RouteMethod == IncidentRouteMethod.ByLocationBySkill)
            {
                if (!SysConfig.Incident.Categories.Enabled)
                    rbRouteMethod.SelectedIndex = 0;
                else
                {
                    lblSelectKey.Text = "Default Location:";
                    rbRouteMethod.SelectedIndex = 5;
                    LoadLocationList();
                    SetSelectedListItem(ddlSelectKey, CurrentWorkflowItemTemplate.LoadBalancedRouteLocation.Identifier.ToString());
                }
            }
		}

		/// <summary>
		/// Sets the option from the enum and, when an assignee is stored, shows "DisplayName -
		/// GroupName" with names loaded through narrow load spans. The hidden fields take the ids
		/// that HandlePostBack parses back.
		/// </summary>
		private void LoadAssigneeFields()
		{
			uxRadioButtonList_DefaultAssignee.SelectedIndex = (int)CurrentWorkflowItemTemplate.DefaultAssigneeOption;

            if (!CurrentWorkflowItemTemplate.Assignee.IsNew)
			{
                SupportRepresentativeLoadSpan srLoadSpan = new SupportRepresentativeLoadSpan(false);
                srLoadSpan.DisplayName.Load = true;
                GroupLoadSpan grpLoadSpan = new GroupLoadSpan(false);
			    grpLoadSpan.Name.Load = true;
			    grpLoadSpan.GroupType.Load = true;
				// Both services are queried by the stored ids. The group uses AssigneeGroup's id,
				// which Save resets to 0 together with the assignee.
				SupportRepresentative defaultAssignee = SupportRepresentativeService.Get(CurrentWorkflowItemTemplate.Assignee.Identifier, srLoadSpan);
				Group defaultGroup = GroupService.Get(CurrentWorkflowItemTemplate.AssigneeGroup.Identifier, grpLoadSpan);
				uxPlaceHolder_SelectAssignee.Visible = true;
				uxLabel_SelectAssignee.Text = string.Format("{0} - {1}", defaultAssignee.DisplayName, defaultGroup.Name);
			}

			uxHiddenField_DefaultAssignee.Value = CurrentWorkflowItemTemplate.Assignee.Identifier.ToString();
			uxHiddenField_DefaultGroupId.Value = CurrentWorkflowItemTemplate.AssigneeGroup.Identifier.ToString();
		}

		/// <summary>
		/// Shows the name of the item this one depends on. When FindItem returns null, the hidden
		/// field and the label keep their current values.
		/// </summary>
		private void LoadDependsOnFields()
		{
            WorkflowItem dependentItem = CurrentWorkflow.WorkflowHierarchy.FindItem(CurrentWorkflowItem.DependsUponWorkflowItemGuid);
			if (dependentItem != null)
			{
                uxHiddenField_DependsOnGuid.Value = CurrentWorkflowItem.DependsUponWorkflowItemGuid.ToString();
				uxLabel_DependsOn.Text = dependentItem.Name;
			}
		}

		/// <summary>
		/// Selects the stored category and walks up from it through its parents until one has a
		/// call script or a new, empty Category ends the walk. The call-script option is shown only
		/// when a script was found. Example: the category has no script but its parent does, so the
		/// loop loads the parent and stops with the option shown.
		/// </summary>
		private void LoadCategoryFields()
		{
			uxCategorySelect.CategoryID = CurrentWorkflowItemTemplate.Category.Identifier;
			uxCheckBox_DisplayCallScript.Checked = CurrentWorkflowItemTemplate.DisplayCallScript;

			CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
			loadSpan.CallScript.Load = true;
            loadSpan.Parent.Load = true;
			bool containsCallScript = false;
			Category currentCategory = new Category(CurrentWorkflowItemTemplate.Category.Identifier, loadSpan);
			while (!currentCategory.IsNew)
			{
				if (currentCategory.CallScript.Length > 0)
				{
					containsCallScript = true;
					break;
				}
                if (currentCategory.Parent.IsNew == false)
                {
                    currentCategory = CategoryService.Get(currentCategory.Parent.Identifier, loadSpan);
                }
                else 
                {

                    // A new Category has IsNew set, which ends the loop when there are no more
                    // parents.
                    currentCategory = new Category();
                }
			}

			// Uses the CSS display style rather than Visible, so the div is always rendered.
			// CategorySelection_ValueChanged sets the same style.
			uxDiv_CallScriptOption.Style.Add(HtmlTextWriterStyle.Display, containsCallScript ? "" : "none");
		}

		/// <summary>
		/// Binds every custom change type and preselects the system default. LoadFieldValues
		/// overrides that selection for an existing item.
		/// </summary>
		private void LoadChangeTypes()
		{
            CustomChangeTypeLoadSpan loadSpan = new CustomChangeTypeLoadSpan(false);
			loadSpan.Label.Load = true;
            loadSpan.Type.Load = true;

            CustomChangeTypeCollection types = CustomChangeTypeCollectionService.Get(loadSpan);

            uxChangeList_DefaultChangeType.DataSource = types;
            uxChangeList_DefaultChangeType.DataBind();
            uxChangeList_DefaultChangeType.SelectedCustomChangeType = SysConfig.Change.DefaultChangeType;
		}

		/// <summary>
		/// Binds the SLAs by Name and Identifier, then inserts "None" with value "0". The insert
		/// comes after DataBind, which rebuilds the list.
		/// </summary>
		private void LoadSLAs()
		{
			ServiceLevelAgreementLoadSpan slaLoadSpan = new ServiceLevelAgreementLoadSpan(false);
			slaLoadSpan.Name.Load = true;

            ServiceLevelAgreementCollection serviceLevelAgreements = ServiceLevelAgreementCollectionService.Get(slaLoadSpan);

            uxDropDownList_CustomSLA.DataSource = serviceLevelAgreements;
            uxDropDownList_CustomSLA.DataTextField = "Name";
            uxDropDownList_CustomSLA.DataValueField = "Identifier";
			uxDropDownList_CustomSLA.DataBind();

			ListItem zeroItem = new ListItem("None", "0");
			uxDropDownList_CustomSLA.Items.Insert(0, zeroItem);
		}

		/// <summary>
		/// Binds every change status and preselects the system default, which LoadFieldValues
		/// overrides for an existing item.
		/// </summary>
		private void LoadCustomStatuses()
		{
			ChangeStatusLoadSpan statusLoadSpan = new ChangeStatusLoadSpan(false);
			statusLoadSpan.Label.Load = true;
            statusLoadSpan.Type.Load = true;

            ChangeStatusCollection statuses = ChangeStatusCollectionService.Get(statusLoadSpan);

            uxStatusList_DefaultStatus.DataSource = statuses;
            uxStatusList_DefaultStatus.DataBind();
            uxStatusList_DefaultStatus.SelectedChangeStatus = SysConfig.Change.DefaultStatus;
		}

		#endregion

		#region Availability/Mapping

		/// <summary>
		/// Flips five controls to swap between the mapping grid and the main form.
		/// uxButton_MappingCancel_Click flips the same five back.
		/// </summary>
		protected void uxLinkButton_DefaultMapping_Click(object sender, EventArgs e)
		{
			uxGridView_Mappings.Visible = !uxGridView_Mappings.Visible;
			uxDiv_GridViewWrapper.Visible = !uxDiv_GridViewWrapper.Visible;
			uxPlaceHolder_AdvancedOptions.Visible = !uxPlaceHolder_AdvancedOptions.Visible;
			uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
			uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
		}

		/// <summary>
		/// The priority label is taken from PriorityLabel, which loading with the Priority field in
		/// the span supplies.
		/// </summary>
		private void UpdateDefaultMappingLabels(UrgencyImpactMapping mapping)
        {
            uxLabel_DefaultMappingImpactName.Text = mapping.Impact.Name;
            uxLabel_DefaultMappingUrgencyName.Text = mapping.Urgency.Name;
            uxLabel_DefaultMappingPriorityName.Text = mapping.PriorityLabel;
        }

		/// <summary>
		/// The command argument is the chosen mapping's id. It updates the labels and the hidden
		/// field. The template itself picks up the new id from HandlePostBack on the next postback,
		/// for example when Save is clicked.
		/// </summary>
		protected void uxGridView_Mapping_Command(object sender, CommandEventArgs e)
		{
            UrgencyImpactMappingLoadSpan mappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
            mappingLoadSpan.Impact.Name.Load = true;
            mappingLoadSpan.Urgency.Name.Load = true;
            mappingLoadSpan.Priority.Load = true;
		    UrgencyImpactMapping def = UrgencyImpactMappingService.Get(Int32.Parse(e.CommandArgument.ToString()), mappingLoadSpan);
			UpdateDefaultMappingLabels(def);
			uxHiddenField_DefaultMapping.Value = e.CommandArgument.ToString();

			// set the visibility
			uxGridView_Mappings.Visible = false;
			// The grid and the options are set to fixed states rather than flipped, so the form is
			// always shown after a pick. The two button panels are flipped.
			uxDiv_GridViewWrapper.Visible = false;
			uxPlaceHolder_AdvancedOptions.Visible = true;
			uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
			uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;

			// reload the header dependent fields
			LoadAssigneeFields();
			// These helpers re-read the session template, which HandlePostBack refreshed from the
			// form earlier in this request.
			LoadCategoryFields();
			LoadDependsOnFields();
		}

		/// <summary>
		/// Supplies the full mapping collection as the "mappings" argument of the static select
		/// method below.
		/// </summary>
		protected void uxObjectDataSource_Mappings_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
            UrgencyImpactMappingLoadSpan mappingLoadSpan = new UrgencyImpactMappingLoadSpan(false);
            mappingLoadSpan.Impact.Name.Load = true;
            mappingLoadSpan.Urgency.Name.Load = true;
            mappingLoadSpan.Priority.Load = true;

		    e.InputParameters.Add("mappings", UrgencyImpactMappingCollectionService.Get(mappingLoadSpan));
		}

		/// <summary>
		/// Sorts the collection in place when a sort expression is given, and returns it unchanged
		/// when the expression is empty or null.
		/// </summary>
		public static UrgencyImpactMappingCollection uxObjectDataSource_Mappings_Select(UrgencyImpactMappingCollection mappings, string sortExpression)
		{
			if (!String.IsNullOrEmpty(sortExpression))
				mappings.Sort(sortExpression);

			return mappings;
		}

		protected void uxButton_MappingCancel_Click(object sender, EventArgs e)
		{
			uxGridView_Mappings.Visible = !uxGridView_Mappings.Visible;
			uxDiv_GridViewWrapper.Visible = !uxDiv_GridViewWrapper.Visible;
			uxPlaceHolder_AdvancedOptions.Visible = !uxPlaceHolder_AdvancedOptions.Visible;
			uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
			uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
		}

        /// <summary>
        /// Deselects the current item first, because a DropDownList rejects two selected items.
        /// When no item has the value, nothing is marked, and the list shows its first entry.
        /// </summary>
        private void SetSelectedListItem(ListControl control, string itemValueToSelect)
        {
            ListItem item = control.Items.FindByValue(itemValueToSelect);

            control.SelectedItem.Selected = false;
            if (item != null)
                item.Selected = true;
        }

        /// <summary>
        /// Re-entry point for the route radio list. All of the work happens in
        /// HandleRouteMethodChange.
        /// </summary>
        public void rbRouteMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleRouteMethodChange();
        }

		/// <summary>
		/// Options 0 and 1 hide the representative picker and reset the assignee hidden field to
		/// "0". Option 2 shows the picker and keeps the value. The option is also written into the
		/// session template right away.
		/// </summary>
		protected void uxRadioButtonList_DefaultAssignee_SelectedIndexChanged(object sender, EventArgs e)
		{
			// if the user isn't already picking somebody, reset the default assignee hidden field
			if (uxRadioButtonList_DefaultAssignee.SelectedIndex != 2)
				uxHiddenField_DefaultAssignee.Value = "0";

            CurrentWorkflowItemTemplate.DefaultAssigneeOption = (DefaultAssignee) this.uxRadioButtonList_DefaultAssignee.SelectedIndex;
            uxPlaceHolder_SelectAssignee.Visible = (
                                                        uxRadioButtonList_DefaultAssignee.SelectedIndex != 0 &&
                                                        uxRadioButtonList_DefaultAssignee.SelectedIndex != 1);
		}


        /// <summary>
        /// Parses the chosen route value as the enum. Group routing loads groups, and both location
        /// kinds load locations into the shared key list. Every other method clears and disables
        /// that list. The category and assignee fields are reloaded afterwards.
        /// </summary>
        private void HandleRouteMethodChange()
        {
            IncidentRouteMethod routeMethod = (IncidentRouteMethod)Int32.Parse(rbRouteMethod.SelectedValue);

            if (routeMethod == IncidentRouteMethod.ByGroup)
            {
                lblSelectKey.Text = "Group:";

                LoadGroupList();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
            }
            else if (routeMethod == IncidentRouteMethod.ByLocation || routeMethod == IncidentRouteMethod.ByLocationBySkill)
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

			LoadCategoryFields();
			LoadAssigneeFields();

        }

        /// <summary>
        /// Fills the key list with routing groups (GROUP_NAME shown, ID as value) and puts
        /// "Select..." first, as both text and value. When the service returns no DataSet, the list
        /// stays empty.
        /// </summary>
        private void LoadGroupList()
        {
            ddlSelectKey.Items.Clear();
            IncidentRoutingService routingService = new IncidentRoutingService(0);
            DataSet routeGroups = routingService.GetGroupsForRouting();
            if (routeGroups != null)
            {
                ddlSelectKey.DataSource = routeGroups;
                ddlSelectKey.DataTextField = "GROUP_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
                ddlSelectKey.Items.Insert(0, "Select...");
            }
        }

        /// <summary>
        /// Same as LoadGroupList, but it fills the list with routing locations, showing
        /// LOCATION_NAME with ID as the value.
        /// </summary>
        private void LoadLocationList()
        {
            ddlSelectKey.Items.Clear();
            IncidentRoutingService routingService = new IncidentRoutingService(0);
            DataSet routeLocations = routingService.GetLocationsForRouting();
            if (routeLocations != null)
            {
                ddlSelectKey.DataSource = routeLocations;
                ddlSelectKey.DataTextField = "LOCATION_NAME";
                ddlSelectKey.DataValueField = "ID";
                ddlSelectKey.DataBind();
                lblSelectKey.Enabled = true;
                ddlSelectKey.Enabled = true;
                ddlSelectKey.Items.Insert(0, "Select...");
            }

        }

        /// <summary>
        /// Stores the chosen category on the session template and shows or hides the call-script
        /// option according to the event's ShowCallScript flag.
        /// </summary>
        protected void CategorySelection_ValueChanged(object sender, Fenvolia.Common.userControls.CategorySelectionChangedEventArgs e)
        { 
            CategoryLoadSpan categoryLoadSpan = new CategoryLoadSpan(false);
            categoryLoadSpan.CallScript.Load = true;
            CurrentWorkflowItemTemplate.Category = new Category(e.SelectedCategoryID, categoryLoadSpan);
            bool flag = e.ShowCallScript;
            uxDiv_CallScriptOption.Style["display"] = flag == true ? "" : "none";
            // When the option is hidden, the checkbox is cleared, so a hidden script cannot stay
            // switched on.
            if (!flag)
                uxCheckBox_DisplayCallScript.Checked = flag;
        }
        #endregion
	}
}
