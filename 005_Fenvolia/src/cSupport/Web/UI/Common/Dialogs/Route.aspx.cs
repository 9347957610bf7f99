/*
 * Runs a multi-screen dialog that reassigns one incident, problem or change, or a batch of them
 * picked in a query engine, to a support representative. Page_Load reads the query string to set
 * the work item kind and IDs, decides whether routing comments are taken, and on first load fills
 * the method list from the routing configuration. Between postbacks the wizard keeps its state
 * only in hidden inputs: current screen, routing method, route key, first-screen flag, and chosen
 * assignee and group. Page_Load reads these back into fields before any button handler runs. Next
 * and Back move between screens through SwitchToWizardScreen. Standard routing hands the choice of
 * rep to an embedded SelectRepForRouting page, while load-balanced routing asks
 * IncidentRoutingService for candidates, takes the first row, and for a batch saves every item and
 * closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    /// <summary>
    /// Fields such as problemRoute, isLoadBalanced and the parsed query-string IDs last for one
    /// request only. Anything the next postback needs is written to a hidden input and parsed again
    /// in Page_Load.
    /// </summary>
    public class Route : Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions.ActionPageBase
    {
        // Screens
        enum RoutingWizardScreens
        {
            PROMPT_UNROUTABLE_INCIDENTS,
            SELECT_METHOD,
            SELECT_KEY,
            SELECT_NAME,
            CONFIRM_LOAD_BALANCED_RESULT
        }

        /// <summary>
        /// DisplayRepWithLowestWorkload shows this when the candidate query returns no rows even
        /// after its second attempt.
        /// </summary>
        private const string NO_REP_FOUND_MSG = "No support representative was found.  Click the \"Back\" button to choose a different routing method.";
        /// <summary>
        /// DisplayRepWithLowestWorkload puts this label above the name and group of the first
        /// candidate row.
        /// </summary>
        private const string LOAD_BALANCED_CHOSEN_REP_MSG = "Chosen support representative:";
        private const string AUDIT_HISTORY_ASSIGNEE_CHANGE = "- Routed incident <b>From:</b> {0} <b>To:</b> {1}.";
        private const string PROBLEM_AUDIT_HISTORY_ASSIGNEE_CHANGE = "- Routed problem <b>From:</b> {0} <b>To:</b> {1}.";
		private const string CHANGE_AUDIT_HISTORY_ASSIGNEE_CHANGE = "- Routed change <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_GROUP_CHANGE = "{2}- Changed Group <b>From:</b> {0} <b>To:</b> {1}.";
        /// <summary>
        /// Problems compare SysConfig.Problem.NotifyOnReassignment against this value, not against
        /// IncidentNotificationRecipient.Customer, when deciding whether routing comments are taken.
        /// </summary>
        private const int PROBLEM_NOTIFY_CUSTOMER_ONLY = 262144;

        /// <summary>
        /// Overwritten on every postback from txtRoutingMethod, and by HandleRoutingMethodSelection
        /// when a method is chosen. The default matters only on a first load that never reaches
        /// method selection.
        /// </summary>
        private RoutingOption		m_currentRoutingMethod				= RoutingOption.BY_GROUP_STANDARD;
        /// <summary>
        /// Until Page_Load restores it on postback, or code sets it to SELECT_METHOD, this holds
        /// the enum default. That default is PROMPT_UNROUTABLE_INCIDENTS, the member with value 0.
        /// </summary>
        private RoutingWizardScreens m_currentRoutingScreen;

        /// <summary>
        /// Parsed from the CurrentAssigneeID query parameter, with 0 meaning it was absent.
        /// SwitchToRepSelectionScreen forwards it only when non-zero. Both IncidentRoutingService
        /// constructions receive it.
        /// </summary>
        private int                  m_intCurrentAssigneeID				= 0;
        /// <summary>
        /// Parsed from WorkItemID. When that parameter is absent it stays 0, and WorkItem still
        /// builds an entity from 0.
        /// </summary>
        private int                  m_intWorkItemID					= 0;
        /// <summary>
        /// Parsed from EffectiveSLAID and used by the single-item branch of
        /// DetermineNeedforRoutingComments to load the SLA's notification settings.
        /// </summary>
        private int					 m_intEffectiveSLAID				= 0;

        /// <summary>
        /// Set only by HandleRoutingMethodSelection and read by SwitchToWizardScreen later in the
        /// same request. It is not persisted, so on any later postback it is false again.
        /// </summary>
        private bool				 isLoadBalanced						= false;
        /// <summary>
        /// Exactly one of problemRoute and changeRoute can become true, because Page_Load checks
        /// ChangeRoute only when ProblemRoute is absent. When both are false the work item is an
        /// incident.
        /// </summary>
        private bool                 problemRoute						= false;
		private bool                 changeRoute						= false;

        /// <summary>
        /// Cached on first access by WorkItem. It is never reset, so the type chosen then holds for
        /// the rest of the request.
        /// </summary>
        private IEscalationContainer _workItem;
        private PermissionRoleTypes _routeByGroupPermission;

        protected HtmlGenericControl routePageBody;
        protected HtmlForm frmRoute;
        protected ScriptManager uxScriptManager;
        protected Panel pnlSelectMethod;
        protected Label lblMethod;
        protected ListBox lstRouteMethods;
        protected Panel pnlSelectKey;
        protected Label lblKey;
        protected ListBox lstKeys;
        protected Panel pnlConfirmLoadBalancedChoice;
        protected Label lblChosenRep;
        protected HtmlTableRow trRepDetails;
        protected Label lblRepName;
        protected Label lblRepFNameValue;
        protected Label lblRepLNameValue;
        protected Label lblRepGroup;
        protected Label lblRepGroupValue;
        protected PlaceHolder phRepSkillLevel;
        protected Label lblRepSkillLevel;
        protected Literal ltlRepSkillLevel;
        protected Panel pnlSelectName;
        protected Label lblName;
        protected HtmlGenericControl ifraSelectName;
        protected Panel pnlRouteComments;
        protected Label lblRouteComments;
        protected HtmlTextArea txtRoutingComment;
        protected Panel pnlUnroutableIncidents;
        protected Label Label1;
        protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid dg_UnroutableIncidents;
        protected HtmlInputButton btnBack;
        protected HtmlInputButton btnNext;
        protected HtmlInputButton btnOK;
        protected HtmlInputButton btnFinish;
        protected HtmlInputButton btnCancel;
        protected HtmlInputButton btnCommentCancel;
        protected HtmlInputHidden txtCurScreen;
        protected HtmlInputHidden txtRoutingMethod;
        protected HtmlInputHidden txtSelectedAssigneeID;
        protected HtmlInputHidden txtSelectedAssigneeGroupID;
        protected HtmlInputHidden txtClearLoadBalRouteHistory;
        protected HtmlInputHidden txtTakeRoutingComments;
        protected HtmlInputHidden txtCurrentRepID;
        protected HtmlInputButton btnShowRoutingComments;
        protected HtmlInputHidden txtRouteKey;
        protected HtmlInputHidden txtFirstScreen;
        protected HtmlInputHidden txtSelectedIdentifiers;
        protected HtmlInputHidden txtModule;
        protected Button uxButton_MultiRoute;
        protected HtmlInputHidden txtUnroutableIncidentsExist;

        public IEscalationContainer WorkItem
        {
            // Creates the entity lazily and caches it. Page_Load sets problemRoute and changeRoute
            // at its very start, before anything reads this property, so the cached type matches
            // the query string.
            get
            {
                if (_workItem == null)
                {
                    if (changeRoute)
                    {
                        _workItem = new Change(m_intWorkItemID);
                    }
                    else
                    {
                        if (problemRoute)
                        {
                            _workItem = new Problem(m_intWorkItemID);
                        }
                        else
                        {
                            _workItem = new Incident(m_intWorkItemID);
                        }
                    }
                }
                return _workItem;
            }
        }

        public PermissionRoleTypes RouteByGroupPermission
        {
            // Maps the work item type to its route-by-group-only role. Group, location and
            // candidate lookups test this role, together with the global permissions switch, to
            // decide whether to pass the current rep's identifier and narrow their results.
            get
            {
                if (WorkItem is Incident)
                {
                    _routeByGroupPermission = PermissionRoleTypes.Incident_Route_By_Group_Only;
                }
                else if (WorkItem is Problem)
                {
                    _routeByGroupPermission = PermissionRoleTypes.Problem_Route_By_Group_Only;
                }
                else if (WorkItem is Change)
                {
                    _routeByGroupPermission = PermissionRoleTypes.Change_Route_By_Group_Only;
                }
                return _routeByGroupPermission;
            }
        }

		protected void Page_Load(System.Object sender, System.EventArgs e)
		{
		    // ProblemRoute wins over ChangeRoute when both are present.
		    if (Request.QueryString["ProblemRoute"] != null)
			{
                problemRoute = true;
			}
			else
			{
                if (Request.QueryString["ChangeRoute"] != null)
				{
                    changeRoute = true;
				}			
			}

	        if (Request.QueryString["WorkItemID"] != null)
	        {
                // Int32.Parse throws on a missing or non-numeric value, so a malformed WorkItemID
                // fails the page load.
                m_intWorkItemID = Int32.Parse(Request.QueryString["WorkItemID"]);
	        }

            // This flag makes DetermineNeedforRoutingComments run at most once per request. The
            // batch decision comes first, then the EffectiveSLAID one, then the problem-or-change
            // fallback.
            var routingConfigResolved = false;
            // The incident routing section supplies the available methods for problems and changes
            // too.
            var routingConfig  = SysConfig.Incident.Routing;

            // On first load the identifiers supplied by the base class are joined into a hidden
            // field, for example IDs 12, 15 and 40 become "12,15,40", and the module is stored as
            // its integer. On postbacks these hidden fields are the only source of the batch.
            if (!IsPostBack && SelectedIdentifiers != null)
            {
                txtSelectedIdentifiers.Value = String.Join(",", SelectedIdentifiers);
                txtModule.Value = ((int)Module).ToString();
            }

            // A non-empty identifier list means batch routing. The comment decision then looks at
            // the selected items rather than a single SLA.
            if (!String.IsNullOrEmpty(txtSelectedIdentifiers.Value))
            {
                DetermineNeedforRoutingComments(true);
                routingConfigResolved = true;
                // Problems are not checked for unroutable items, so a problem batch never shows
                // that prompt.
                if (WorkItem is Incident || WorkItem is Change)
                {
                    DetermineUnroutableWorkItems();
                }
            }

			if (Request.QueryString["CurrentAssigneeID"] != null)
			{
				m_intCurrentAssigneeID = Int32.Parse(Request.QueryString["CurrentAssigneeID"]);
			}

			if (Request.QueryString["EffectiveSLAID"] != null)
			{
				m_intEffectiveSLAID = Int32.Parse(Request.QueryString["EffectiveSLAID"]);
                // An EffectiveSLAID drives the single-item decision only when a batch has not
                // already decided.
                if (!routingConfigResolved)
                {
                    DetermineNeedforRoutingComments();
                    routingConfigResolved = true;
                }
			}

            // Problems and changes still get a decision when no EffectiveSLAID arrived. An
            // incident without one leaves txtTakeRoutingComments at whatever the markup holds.
            if (!routingConfigResolved)
            {
                if (problemRoute || changeRoute)
                {
                    DetermineNeedforRoutingComments();
                    routingConfigResolved = true;
                }
            }

			if(this.Page.IsPostBack)
			{
				// Both hidden fields must hold integers written by earlier requests. Int32.Parse
				// throws on an empty or altered value.
				m_currentRoutingMethod	= (RoutingOption)Int32.Parse(txtRoutingMethod.Value);
                m_currentRoutingScreen	= (RoutingWizardScreens)Int32.Parse(txtCurScreen.Value);
			}
			else
			{
                // Display his available options.
				if(routingConfig.GroupBased.Enabled)
				{
                    if ((routingConfig.GroupBased.Method == RoutingMethod.Standard)
                        || (routingConfig.GroupBased.Method == RoutingMethod.Both))
					{
                        lstRouteMethods.Items.Add(new ListItem("By Group - Standard", ((int)RoutingOption.BY_GROUP_STANDARD).ToString()));
					}
					
                    if ((routingConfig.GroupBased.Method == RoutingMethod.LoadBalanced)
                        || (routingConfig.GroupBased.Method == RoutingMethod.Both))
					{
                        lstRouteMethods.Items.Add(new ListItem("By Group - Load Balanced", ((int)RoutingOption.BY_GROUP_LOAD_BALANCED).ToString()));
					}
				}

                if (routingConfig.LocationBased.Enabled)
				{
                    if ((routingConfig.LocationBased.Method == RoutingMethod.Standard) 
                        || (routingConfig.LocationBased.Method == RoutingMethod.Both))
					{
                        lstRouteMethods.Items.Add(new ListItem("By Location - Standard", ((int)RoutingOption.BY_LOCATION_STANDARD).ToString()));
					}
					
                    if ((routingConfig.LocationBased.Method == RoutingMethod.LoadBalanced)
                        || (routingConfig.LocationBased.Method == RoutingMethod.Both))
					{
                        lstRouteMethods.Items.Add(new ListItem("By Location - Load Balanced", ((int)RoutingOption.BY_LOCATION_LOAD_BALANCED).ToString()));
					}

				}

                if (routingConfig.NameBased.Enabled)
				{
                    if ((routingConfig.NameBased.Method == RoutingMethod.Standard) 
                        || (routingConfig.NameBased.Method == RoutingMethod.Both))
					{
                        lstRouteMethods.Items.Add(new ListItem("By Name - Standard", ((int)RoutingOption.BY_NAME_STANDARD).ToString()));
					}

                    if ((routingConfig.NameBased.Method == RoutingMethod.LoadBalanced) 
                        || (routingConfig.NameBased.Method == RoutingMethod.Both))
					{
                        lstRouteMethods.Items.Add(new ListItem("By Name - Load Balanced", ((int)RoutingOption.BY_NAME_LOAD_BALANCED).ToString()));
					}

				}

                // Skill-based methods are listed only when categories are enabled and a CategoryID
                // is supplied, because their key screens are built from that category's ancestry.
                if (SysConfig.Incident.Categories.Enabled && Request.QueryString["CategoryID"] != null)
				{   
                    if (routingConfig.SkillsBased.Enabled)
                    {
                        if ((routingConfig.SkillsBased.Method == RoutingMethod.Standard) 
                            || (routingConfig.SkillsBased.Method == RoutingMethod.Both))
                        {
                            lstRouteMethods.Items.Add(new ListItem("By Skill - Standard", ((int)RoutingOption.BY_SKILL_STANDARD).ToString()));
                        }

                        if ((routingConfig.SkillsBased.Method == RoutingMethod.LoadBalanced)
                            || (routingConfig.SkillsBased.Method == RoutingMethod.Both))
                        {
                            lstRouteMethods.Items.Add(new ListItem("By Skill - Load Balanced", ((int)RoutingOption.BY_SKILL_LOAD_BALANCED).ToString()));
                        }
                    }

                    if (routingConfig.LocationBySkillBased.Enabled)
                    {
                        if ((routingConfig.LocationBySkillBased.Method == RoutingMethod.Standard)
                            || (routingConfig.LocationBySkillBased.Method == RoutingMethod.Both))
                        {
                            lstRouteMethods.Items.Add(new ListItem("By Location By Skill - Standard", ((int)RoutingOption.BY_LOCATION_BY_SKILL_STANDARD).ToString()));
                        }

                        if ((routingConfig.LocationBySkillBased.Method == RoutingMethod.LoadBalanced)
                            || (routingConfig.LocationBySkillBased.Method == RoutingMethod.Both))
                        {
                            lstRouteMethods.Items.Add(new ListItem("By Location By Skill - Load Balanced", ((int)RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED).ToString()));
                        }
                    }
				}

                // Finish and OK start hidden. SwitchToWizardScreen and
                // DisplayRepWithLowestWorkload show Finish later, and btnShowRoutingComments_Click
                // shows OK.
                btnFinish.Visible = false;
                btnOK.Visible = false;
                // RouteCommentsOnly skips the wizard entirely and opens the comments panel. The
                // return also skips the method screen setup below.
                if (Request.QueryString["RouteCommentsOnly"] != null)
                {
                    btnShowRoutingComments_Click(this, new EventArgs());
                    return;
                }

                // If DetermineUnroutableWorkItems already made the unroutable-items panel visible,
                // the dialog stays on it. Next then leads to the method screen.
                if (!pnlUnroutableIncidents.Visible)
                {
                    SwitchToWizardScreen(RoutingWizardScreens.SELECT_METHOD);
                    m_currentRoutingScreen = RoutingWizardScreens.SELECT_METHOD;
                    // With exactly one method there is nothing to choose. The method is selected,
                    // a Next click is simulated so the user lands on that method's next screen,
                    // and Back is disabled.
                    if (lstRouteMethods.Items.Count == 1)
                    {
                        lstRouteMethods.SelectedIndex = 0;
                        btnNext_Click(this, new EventArgs());
                        btnBack.Disabled = true;
                    }

                }
			
			}
		}
	
		/// <summary>
		/// Switch the wizard to the screen passed in.  Also sets the correct buttons
		/// visible for each screen.
		/// </summary>
		/// <param name="wizardScreen"></param>
		private void SwitchToWizardScreen(RoutingWizardScreens wizardScreen)
		{
			// Each call first resets the buttons to a default state, then adjusts them per screen.
			// Panels are only made visible here, never hidden, so callers hide the panel they are
			// leaving.
			btnBack.Disabled = false;
			btnFinish.Visible = false;
			btnNext.Visible = true;

			switch(wizardScreen)
			{
				case RoutingWizardScreens.SELECT_METHOD:
                    // Back stays enabled on the method screen only when an unroutable-items list
                    // exists to return to. The hidden value must parse as "True" or "False", or
                    // bool.Parse throws.
                    btnBack.Disabled = !bool.Parse(txtUnroutableIncidentsExist.Value);
					pnlSelectMethod.Visible = true;
					break;
				
				case RoutingWizardScreens.SELECT_KEY:
					pnlSelectKey.Visible = true;
					if(lstRouteMethods.Items.Count == 1)
					{
						btnBack.Disabled = true;
					}
					// In a batch, the key screen of a load-balanced method shows Finish in place
					// of Next. This holds only in the request where the method was chosen, since
					// isLoadBalanced is not carried over.
					if(!String.IsNullOrEmpty(txtSelectedIdentifiers.Value) && isLoadBalanced)
					{
						btnFinish.Visible = true;
						btnNext.Visible = false;
					}
					break;

				case RoutingWizardScreens.SELECT_NAME:
					pnlSelectName.Visible = true;
					btnNext.Visible = false;
					break;

				case RoutingWizardScreens.CONFIRM_LOAD_BALANCED_RESULT:
					btnNext.Visible = false;  
					btnFinish.Visible = true;
					pnlConfirmLoadBalancedChoice.Visible = true;
					break;

                case RoutingWizardScreens.PROMPT_UNROUTABLE_INCIDENTS:
                    pnlUnroutableIncidents.Visible = true;
                    btnBack.Disabled = true;
                    break;
			}

			// Save off the current screen
			txtCurScreen.Value = ((int)wizardScreen).ToString();
		}
		
		/// <summary>
		/// Switch the wizard to the screen to choose the rep to route to.
		/// </summary>
		private void SwitchToRepSelectionScreen(bool useKey)
		{
            // Passed to the rep-selection page as workItemType so it can tell the three entity
            // kinds apart.
            string entityName = string.Empty;

            if (problemRoute)
            {
                entityName = "problem";
            }
            else if (changeRoute)
            {
                entityName = "change";
            }
            else
            {
                entityName = "incident";
            }

			// Example: routing incident by group standard with group 7 selected and current
			// assignee 42 gives
			// "SelectRepForRouting.aspx?RoutingMethod=0&workItemType=incident&Key=7&CurrentAssigneeID=42".
			// RoutingMethod is the enum's integer value.
			StringBuilder queryString = new StringBuilder("SelectRepForRouting.aspx?RoutingMethod=" + ((int)m_currentRoutingMethod).ToString());
            queryString.AppendFormat("&workItemType={0}", entityName);
			if(useKey)
			{
				// For location-by-skill, txtRouteKey already holds the location chosen in the
				// first stage and the list now holds the category level. Both are sent, as Key and
				// SecondaryKey. lstKeys must have a selection, which btnNext_Click checks before
				// calling here.
				if(txtRouteKey.Value != String.Empty && (m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_STANDARD || m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED))
				{
					// Example: location 3, then category 12, gives "&Key=3&SecondaryKey=12".
					queryString.AppendFormat("&Key={0}&SecondaryKey={1}", txtRouteKey.Value, lstKeys.SelectedItem.Value);
				}
				else
				{
					queryString.Append("&Key=" + lstKeys.SelectedItem.Value);
				}
			}
			
			if(m_intCurrentAssigneeID != 0)
			{
				queryString.Append("&CurrentAssigneeID=" + m_intCurrentAssigneeID);
			}

			// The embedded frame loads the rep-selection page. The server sets no chosen rep on
			// this path.
			ifraSelectName.Attributes.Add("src", queryString.ToString());
			SwitchToWizardScreen(RoutingWizardScreens.SELECT_NAME);
		}


		protected void btnBack_Click(System.Object Source, System.EventArgs e)
		{
            // Stays as the target when leaving the method screen, and when there is only one
            // method, because returning to an auto-advancing method screen would bounce straight
            // forward again.
            RoutingWizardScreens screenToShow = RoutingWizardScreens.PROMPT_UNROUTABLE_INCIDENTS;

			switch(m_currentRoutingScreen)
			{
				case RoutingWizardScreens.SELECT_KEY:
					// The location-by-skill key screen has two stages tracked by txtFirstScreen.
					// "false" means the category stage is showing, so Back reloads the location
					// list, reselects the location saved in txtRouteKey, and marks the first stage
					// active again.
					if(m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED || m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_STANDARD)
					{
						if(txtFirstScreen.Value == "false")
						{
							screenToShow = RoutingWizardScreens.SELECT_KEY;
							txtFirstScreen.Value = "true";
							if(Request.QueryString["CategoryID"] != null)
							{
								int categoryID = Int32.Parse(Request.QueryString["CategoryID"]);
								
								lblKey.Text = "Location:";
								LoadLocations();
								lstKeys.Items.FindByValue(txtRouteKey.Value).Selected = true;
							}
						}
						else
						{
							// On the first stage, or for any other keyed method, Back leaves the
							// key screen for the method screen.
							pnlSelectKey.Visible = false;
							screenToShow = RoutingWizardScreens.SELECT_METHOD;
							if(lstRouteMethods.Items.Count == 1)
							{
								screenToShow = RoutingWizardScreens.PROMPT_UNROUTABLE_INCIDENTS;	
							}
						}
					}
					else
					{
						pnlSelectKey.Visible = false;
						screenToShow = RoutingWizardScreens.SELECT_METHOD;
						if(lstRouteMethods.Items.Count == 1)
						{
							screenToShow = RoutingWizardScreens.PROMPT_UNROUTABLE_INCIDENTS;	
						}
					}
					break;
				
				case RoutingWizardScreens.SELECT_NAME:
				case RoutingWizardScreens.CONFIRM_LOAD_BALANCED_RESULT:
					// Both the name frame and the load-balanced confirmation are hidden, because
					// either screen can be the one being left.
					pnlSelectName.Visible = false;
					pnlConfirmLoadBalancedChoice.Visible = false;
					switch(m_currentRoutingMethod)
					{
						case RoutingOption.BY_GROUP_STANDARD:
						case RoutingOption.BY_GROUP_LOAD_BALANCED:
						case RoutingOption.BY_LOCATION_STANDARD:
						case RoutingOption.BY_LOCATION_LOAD_BALANCED:
						case RoutingOption.BY_SKILL_STANDARD:
						case RoutingOption.BY_SKILL_LOAD_BALANCED:
						case RoutingOption.BY_LOCATION_BY_SKILL_STANDARD:
						case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
							// Keyed methods return to their key screen, whose list keeps its items
							// across the postback.
							screenToShow = RoutingWizardScreens.SELECT_KEY;
							break;
						// Name methods have no key screen, so Back goes to method selection, or to
						// the unroutable prompt when only one method exists.
						case RoutingOption.BY_NAME_STANDARD:
						case RoutingOption.BY_NAME_LOAD_BALANCED:
							screenToShow = RoutingWizardScreens.SELECT_METHOD;
							if(lstRouteMethods.Items.Count == 1)
							{
								screenToShow = RoutingWizardScreens.PROMPT_UNROUTABLE_INCIDENTS;
							}
							break;
					}
					break;

				case RoutingWizardScreens.SELECT_METHOD:
					pnlSelectMethod.Visible = false;
                    // Rebuilds the unroutable list for the prompt. On a postback
                    // DetermineUnroutableWorkItems only binds the grid, and the
                    // SwitchToWizardScreen call below makes its panel visible.
                    if (WorkItem is Incident || WorkItem is Change)
                    {
                        DetermineUnroutableWorkItems();
                    }
					break;
			}
			// The single exit point, so the buttons and txtCurScreen are always updated for the
			// chosen screen.
			SwitchToWizardScreen(screenToShow);
		}

		protected void btnNext_Click(System.Object Source, System.EventArgs e)
		{
		    var currentCategoryId = 0;
			// The screen comes from txtCurScreen via Page_Load. When Page_Load or this method
			// calls it directly, the caller has just set it to SELECT_METHOD.
			switch(m_currentRoutingScreen)
			{
				case RoutingWizardScreens.SELECT_METHOD:
					// Without a selection the handler returns and the wizard stays on the same
					// screen.
					if(lstRouteMethods.SelectedIndex == -1)
					{
						return;
					}

					pnlSelectMethod.Visible = false;
					HandleRoutingMethodSelection();
					break;

				case RoutingWizardScreens.SELECT_KEY:
					if(lstKeys.SelectedIndex == -1)
					{
						return;
					}

					pnlSelectKey.Visible = false;
					switch(m_currentRoutingMethod)
					{
						// Name methods never reach the key screen, so there is nothing to do here.
						case RoutingOption.BY_NAME_STANDARD:
						case RoutingOption.BY_NAME_LOAD_BALANCED:
							break;

						// Standard keyed methods go straight to the embedded rep picker, filtered
						// by the chosen key.
						case RoutingOption.BY_GROUP_STANDARD:
						case RoutingOption.BY_LOCATION_STANDARD:
						case RoutingOption.BY_SKILL_STANDARD:
							SwitchToRepSelectionScreen(true);
							break;

						case RoutingOption.BY_LOCATION_BY_SKILL_STANDARD:
							// First pass: the chosen location is stored in txtRouteKey, the list
							// is replaced by the category ancestry, and txtFirstScreen flips to
							// "false". Second pass: the picker is opened with both keys. Without a
							// CategoryID the first pass changes nothing.
							if(txtFirstScreen.Value == "true")
							{
                                if (Request.QueryString["CategoryID"] != null)
								{
							        txtRouteKey.Value = lstKeys.SelectedItem.Value;
								    currentCategoryId = int.Parse(Request.QueryString["CategoryID"]);
							        LoadCategories(currentCategoryId);
							        lblKey.Text = "Category Level:";
							        txtFirstScreen.Value = "false";
							        SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
								}
							}
							else
							{
								SwitchToRepSelectionScreen(true);
							}
							break;

						case RoutingOption.BY_GROUP_LOAD_BALANCED:
						case RoutingOption.BY_LOCATION_LOAD_BALANCED:
						case RoutingOption.BY_SKILL_LOAD_BALANCED:
                            // A batch is routed in one go and the window closes. A single item
                            // shows the chosen rep for confirmation first.
                            if (!String.IsNullOrEmpty(txtSelectedIdentifiers.Value))
							{
                                uxButton_MultiRoute_Click(this, null);
							}
							else
							{
								HandleLoadBalancedRoute();
							}
							break;

						case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
							// Same two-stage handling as the standard variant, but the second
							// stage ends in the load-balanced pick instead of the picker.
							if(txtFirstScreen.Value == "true")
							{
                                if (Request.QueryString["CategoryID"] != null)
								{
								    txtRouteKey.Value = lstKeys.SelectedItem.Value;
								    currentCategoryId = int.Parse(Request.QueryString["CategoryID"]);
								    LoadCategories(currentCategoryId);
								    lblKey.Text = "Category Level:";
								    txtFirstScreen.Value = "false";
								    SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
								}
							}
							else
							{
								HandleLoadBalancedRoute();
							}
							break;
					}
					break;
				
				case RoutingWizardScreens.PROMPT_UNROUTABLE_INCIDENTS:
					// Leaving the unroutable prompt goes to the method screen. With a single
					// method, the recursive call sees SELECT_METHOD and advances past it as well.
					pnlUnroutableIncidents.Visible = false;
					SwitchToWizardScreen(RoutingWizardScreens.SELECT_METHOD);
                    m_currentRoutingScreen = RoutingWizardScreens.SELECT_METHOD;
                    if (lstRouteMethods.Items.Count == 1)
                    {
                        lstRouteMethods.SelectedIndex = 0;
                        btnNext_Click(Source, e);
                    }
					break;
			}
		}

        private void HandleRoutingMethodSelection()
		{
			int categoryID = 0;

			// The list item value is the integer form of RoutingOption written by Page_Load.
			RoutingOption selectedRoutingOption	= (RoutingOption)Int32.Parse(lstRouteMethods.SelectedItem.Value);
			
			m_currentRoutingMethod	= selectedRoutingOption;
			// Persisted so later postbacks, and the multi-route handlers, know the method.
			txtRoutingMethod.Value	= ((int)selectedRoutingOption).ToString();  

			switch(selectedRoutingOption)
			{
				case RoutingOption.BY_GROUP_STANDARD:
					LoadGroups();
					lblKey.Text = "Group:";
					SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
					break;
				
				case RoutingOption.BY_GROUP_LOAD_BALANCED:
					LoadGroups();
					// Set before SwitchToWizardScreen so a batch key screen shows Finish in place
					// of Next.
					isLoadBalanced = true;
					lblKey.Text = "Group:";
					SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
					break;

				case RoutingOption.BY_LOCATION_STANDARD:
					LoadLocations();
					lblKey.Text = "Location:";
					SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
					break;
				
				case RoutingOption.BY_LOCATION_LOAD_BALANCED:
					LoadLocations();
					isLoadBalanced = true;
					lblKey.Text = "Location:";
					SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
					break;

				case RoutingOption.BY_NAME_STANDARD:
					// By-name standard has no key, so the picker opens unfiltered.
					SwitchToRepSelectionScreen(false);
					break;
				
				case RoutingOption.BY_NAME_LOAD_BALANCED:
					// A batch with by-name load balancing stays on the method screen and calls the
					// client function setNewAssignee with ten empty strings. A single item picks
					// its rep immediately.
					if(txtSelectedIdentifiers.Value.Length > 0)
					{
					    SwitchToWizardScreen(RoutingWizardScreens.SELECT_METHOD);
						this.Page.ClientScript.RegisterStartupScript(this.GetType(), "handleMulti", "setNewAssignee('','','','','','','','','','');", true);
					}
					else
					{
						HandleLoadBalancedRoute();
					}
					break;

				case RoutingOption.BY_LOCATION_BY_SKILL_STANDARD:
				case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
					// Does nothing without a CategoryID. Page_Load lists these methods only when
					// one is present.
					if(Request.QueryString["CategoryID"] != null)
					{
						categoryID = Int32.Parse(Request.QueryString["CategoryID"]);
						lblKey.Text = "Location:";
						LoadLocations();
						SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
					}
					break;

				case RoutingOption.BY_SKILL_STANDARD:
				case RoutingOption.BY_SKILL_LOAD_BALANCED:
					// Skill routing uses the category ancestry as its key list. LoadCategories
					// leaves the list untouched for ID 0 or an empty ancestry.
					if(Request.QueryString["CategoryID"] != null)
					{
						categoryID = Int32.Parse(Request.QueryString["CategoryID"]);
						LoadCategories(categoryID);
						lblKey.Text = "Category Level:";
						SwitchToWizardScreen(RoutingWizardScreens.SELECT_KEY);
					}
					break;
			}
		}
		
		/// <summary>
		/// Loads all of the groups with an available rep, then binds them to the key listbox.
		/// </summary>
		private void LoadGroups()
		{
			// The proxy is disposed as soon as the list is bound.
			using(GroupProxyService proxyService = new GroupProxyService())
			{
				DataSet groups;
                // When permissions are on and the current rep holds the route-by-group-only role,
                // the overload taking the rep's identifier is used, so the list depends on that
                // rep.
                if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                {
                    groups = proxyService.GetGroupsWithAvailableReps(CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
                    groups = proxyService.GetGroupsWithAvailableReps();
                }

				lstKeys.DataSource		= groups;
				// The group ID becomes the list value that later screens send as Key or pass to
				// the routing service.
				lstKeys.DataTextField	= "GROUP_NAME";
				lstKeys.DataValueField	= "ID";		   
				lstKeys.DataBind();
			}
		}
		
		/// <summary>
		/// Loads all of the locations with an available rep, then binds them to the key listbox.
		/// </summary>
		private void LoadLocations()
		{
			// Same permission rule as LoadGroups, applied to locations.
			using(LocationProxyService proxyService = new LocationProxyService())
			{
				DataSet locations;
                if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                {
                    locations = proxyService.GetLocationsWithAvailableReps(CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
                    locations = proxyService.GetLocationsWithAvailableReps();
                }
				lstKeys.DataSource		= locations;
				// The location ID is the value that the location-by-skill path later stores in
				// txtRouteKey.
				lstKeys.DataTextField	= "LOCATION_NAME";
				lstKeys.DataValueField	= "ID";     
				lstKeys.DataBind();
			}
		}
		
		/// <summary>
		/// Load all of the category ancestory.  This is used to populate the key listbox.
		/// </summary>
		/// <param name="categoryID">ID of the category to get ancestory for.</param>
		private void LoadCategories(int categoryID)
		{
			// For ID 0, and also when no ancestry rows come back, lstKeys keeps whatever it held
			// before, such as the location list.
			if(categoryID != 0)
			{
				using(CategoryProxyService proxyService = new CategoryProxyService())
				{
					DataSet categories = proxyService.GetCategoryAncestory(categoryID);
					// Expects the data set to contain a table named CATEGORIES. Each row's ENTRY
					// is shown and its ID kept as the value.
					if(categories.Tables["CATEGORIES"].Rows.Count > 0)
					{
						lstKeys.DataSource = categories;
						lstKeys.DataTextField = "ENTRY"; 
						lstKeys.DataValueField = "ID";
						lstKeys.DataBind();
					}
				}
			}
		}
		
		/// <summary>
		/// Handle load balanced routing.  This needs to be able to handle the 2 options where the load balanced routing
		/// may need to be done twice.
		/// </summary>
		private void HandleLoadBalancedRoute()
		{    
			// Declared outside the try so the finally block can dispose whichever result set was
			// last assigned.
			DataSet ds					= null;
			int currentAssigneeID		= 0;
			int currentGroupID			= 0;
			
			// Built with the current assignee from the query string, on every call.
			IncidentRoutingService irs = new IncidentRoutingService(m_intCurrentAssigneeID);
			try
			{

				// Works out the two numeric keys sent to the routing service. For
				// location-by-skill, the list holds the category and txtRouteKey the location.
				// Example: location 3 and category 12 give currentAssigneeID 12 and currentGroupID
				// 3. Other methods send only the list value. When nothing is selected, as with
				// by-name, both stay 0.
				if(lstKeys.SelectedItem != null)
				{
					if(txtRouteKey.Value != String.Empty)
					{
						if(m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_STANDARD || m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED)
						{
							currentAssigneeID	= Int32.Parse(lstKeys.SelectedItem.Value);
							currentGroupID		= Int32.Parse(txtRouteKey.Value);
						}
						else
						{
							currentAssigneeID  = Int32.Parse(lstKeys.SelectedItem.Value);
						}
					}
					else
					{
						currentAssigneeID = Int32.Parse(lstKeys.SelectedItem.Value);
					}
				}

				IncidentRouteMethod irm;
				// Maps only the load-balanced options. Everything else, including
				// BY_NAME_LOAD_BALANCED, falls to ByName.
				switch (m_currentRoutingMethod)
				{
					case RoutingOption.BY_GROUP_LOAD_BALANCED:
						irm = IncidentRouteMethod.Group;
						break;

					case RoutingOption.BY_LOCATION_LOAD_BALANCED:
						irm = IncidentRouteMethod.Location;
						break;

					case RoutingOption.BY_SKILL_LOAD_BALANCED:
						irm = IncidentRouteMethod.Skill;
						break;

					case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
						irm = IncidentRouteMethod.LocationBySkill;
						break;

					default:
						irm = IncidentRouteMethod.ByName;
						break;
				}
                // The candidate query first runs with false as the sixth argument.
                if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                {
                    ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, false, CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
				    ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, false);
                }				

				// When no candidate comes back, the query is repeated with true.
				// txtClearLoadBalRouteHistory is also set to "1", which tells the multi-route
				// handlers to clear each item's route history before saving.
				if(ds.Tables[0].Rows.Count == 0)
				{		    
					txtClearLoadBalRouteHistory.Value = "1";
                    if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                    {
                        ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, true, CurrentRepProxyService.SupportRepresentative.Identifier);
                    }
                    else
                    {
                        ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, true);
                    }
				}

                // The data set goes in whether or not the retry found rows. An empty table leads
                // to the no-rep message.
                DisplayRepWithLowestWorkload(ds);
            }
            finally
            {
                if (ds != null) { ds.Dispose(); }
            }
		}

		private void DisplayRepWithLowestWorkload(DataSet repWorkloads)
		{
			DataRow drRepWorkLowest = null;
			// A null result leaves the screen unchanged.
			if( repWorkloads == null ) return;
			
			if (repWorkloads.Tables[0].Rows.Count > 0)
			{
				// Only the first row is used. No sorting happens here, so the row order from
				// GetRoutingCandidates decides who is chosen.
				drRepWorkLowest		 = repWorkloads.Tables[0].Rows[0];
				lblChosenRep.Text	 = LOAD_BALANCED_CHOSEN_REP_MSG;
				trRepDetails.Visible = true;

				lblRepFNameValue.Text = drRepWorkLowest["FNAME"].ToString();
				lblRepLNameValue.Text = drRepWorkLowest["LNAME"].ToString();
				lblRepGroupValue.Text = drRepWorkLowest["GROUP_NAME"].ToString();

				// The chosen rep and their group are kept in hidden fields so the following
				// postback or client script can read them.
				txtSelectedAssigneeID.Value		= drRepWorkLowest["ID"].ToString();
				txtSelectedAssigneeGroupID.Value	= drRepWorkLowest["ID_GROUP"].ToString();

				// The skill-level row appears only for skill-based methods, whose candidate rows
				// carry a SKILL_LEVEL column.
				if(m_currentRoutingMethod == RoutingOption.BY_SKILL_LOAD_BALANCED || m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED)
				{
					ltlRepSkillLevel.Text = drRepWorkLowest["SKILL_LEVEL"].ToString();
					phRepSkillLevel.Visible = true;
				}

				// Finish is made visible here as well as by SwitchToWizardScreen on the next line,
				// which also hides Next.
				btnFinish.Visible = true;
				SwitchToWizardScreen(RoutingWizardScreens.CONFIRM_LOAD_BALANCED_RESULT);
			}
			else
			{
				// With no candidate, the confirmation panel shows only the message. Next and
				// Finish are hidden and Back is enabled, so Back is the only way on.
				lblChosenRep.Text		= NO_REP_FOUND_MSG;
				trRepDetails.Visible	= false;
				btnBack.Disabled		= false;
				btnNext.Visible			= false;
				btnFinish.Visible		= false;
				pnlConfirmLoadBalancedChoice.Visible = true;
				
				// Set directly rather than through SwitchToWizardScreen, because that method would
				// show Next again. Back then treats this as the confirmation screen.
				txtCurScreen.Value = ((int)RoutingWizardScreens.CONFIRM_LOAD_BALANCED_RESULT).ToString();
			}
			drRepWorkLowest = null;
		}
		
		protected void btnShowRoutingComments_Click(System.Object Source, System.EventArgs e)
		{
			// Replaces the wizard with the comment panel. OK and the comment-cancel button show,
			// the main Cancel, Next, Back and Finish are hidden, and every wizard panel except the
			// unroutable list is closed.
			btnOK.Visible			= true;
			btnCommentCancel.Visible=true;
			btnCancel.Visible		= false;
			btnNext.Visible			= false;
			btnBack.Visible			= false;
			btnFinish.Visible		= false;
			pnlSelectMethod.Visible	= false;
			pnlConfirmLoadBalancedChoice.Visible = false;
			pnlSelectName.Visible	= false;
			pnlSelectKey.Visible	= false;
			pnlRouteComments.Visible = true;
		}


		protected void DetermineNeedforRoutingComments()
		{
		    // The single-item form, used when Page_Load has an EffectiveSLAID or a problem or
		    // change route.
		    DetermineNeedforRoutingComments(false);
		}

		protected void DetermineNeedforRoutingComments(bool isMultiRoute)
		{
			// Holds the integer form of whichever notification setting applies, compared against
			// IncidentNotificationRecipient values.
			int whoToNotify			= 0;
					
			// Writes "true" or "false" to txtTakeRoutingComments. When comments for the same
			// assignee are disabled, it also writes the current rep's ID to txtCurrentRepID. For a
			// batch, the module stored in txtModule picks the entity type.
			if(isMultiRoute)
			{
				if(Int32.Parse(txtModule.Value) == QueryEngineModule.Incidents)
				{
                    // Only the SLA's notify setting and the pending-approval flag are requested,
                    // since the loop reads nothing else.
                    IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
                    incidentLoadSpan.EffectiveSla.IncidentRouteWhoToNotify.Load = true;
                    incidentLoadSpan.IsPendingApproval.Load = true;
  
                    // Only incidents in the routable statuses are loaded, so closed ones never
                    // affect the decision.
                    IncidentCollection incidents = IncidentCollectionService.GetByIds(incidentLoadSpan, GetTypesForRouting(), txtSelectedIdentifiers.Value);

					if(!SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
					{
						txtCurrentRepID.Value		= CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
					}

                    // Any non-pending incident whose SLA notifies more than None or Customer sets
                    // "true" and ends the loop. Example: SLAs of None, Customer, then anything
                    // else give "false", "false", then "true". If every item is pending, or none
                    // load, the field is left as it was.
                    foreach (Incident incident in incidents)
					{
                        if (!incident.IsPendingApproval)
                        {
                            whoToNotify = (int)incident.EffectiveSla.IncidentRouteWhoToNotify; 
                            if (whoToNotify == IncidentNotificationRecipient.None || whoToNotify == IncidentNotificationRecipient.Customer)
                            {
                                txtTakeRoutingComments.Value = "false";
                            }
                            else
                            {
                                txtTakeRoutingComments.Value = "true";
                                break;
                            }
                        }
					}
				}
				else if(Int32.Parse(txtModule.Value) == QueryEngineModule.Changes)
				{
					ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);
                    changeLoadSpan.EffectiveSla.ChangeReassignmentWhoToNotify.Load = true;
                    changeLoadSpan.IsPendingApproval.Load = true;

					// Only open changes are loaded, mirroring the open-status filter used when
					// they are routed.
					ChangeCollection changes = ChangeCollectionService.GetByIds(changeLoadSpan, ChangeStatusTypes.Open, txtSelectedIdentifiers.Value);

					if(!SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
					{
						txtCurrentRepID.Value		= CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
					}

                    // Same rule as for incidents, using the SLA's change reassignment setting.
                    foreach (Change change in changes)
					{
                        if (!change.IsPendingApproval)
                        {
                            whoToNotify = (int)change.EffectiveSla.ChangeReassignmentWhoToNotify;
                            if (whoToNotify == IncidentNotificationRecipient.None || whoToNotify == IncidentNotificationRecipient.Customer)
                            {
                                txtTakeRoutingComments.Value = "false";
                            }
                            else
                            {
                                txtTakeRoutingComments.Value = "true";
                                break;
                            }
                        }
					}
				}
				else
				{
					// Any other module is treated as problems. Problems have no SLA lookup here
					// and use the global reassignment setting.
					if(!SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
					{
						txtCurrentRepID.Value		= CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
					}

	                if ((int)SysConfig.Problem.NotifyOnReassignment == IncidentNotificationRecipient.None || (int)SysConfig.Problem.NotifyOnReassignment == PROBLEM_NOTIFY_CUSTOMER_ONLY)
					{
						txtTakeRoutingComments.Value = "false";
					}
					else
					{
						txtTakeRoutingComments.Value = "true";
					}
				}
			}
			else
			{
				if(problemRoute)
				{
					// A single problem follows the same global-setting rule as a problem batch.
					if(!SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
					{
						txtCurrentRepID.Value		= CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
					}
	                if ((int)SysConfig.Problem.NotifyOnReassignment == IncidentNotificationRecipient.None || (int)SysConfig.Problem.NotifyOnReassignment == PROBLEM_NOTIFY_CUSTOMER_ONLY)
					{
						txtTakeRoutingComments.Value = "false";
					}
					else
					{
						txtTakeRoutingComments.Value = "true";
					}
				}
				else
				{
                    // Both notify fields are loaded so the same SLA fetch serves incidents and
                    // changes.
                    ServiceLevelAgreementLoadSpan slaLoadSpan = new ServiceLevelAgreementLoadSpan(false);
                    slaLoadSpan.IncidentRouteWhoToNotify.Load = true;
                    slaLoadSpan.ChangeReassignmentWhoToNotify.Load = true;
					ServiceLevelAgreement sla = ServiceLevelAgreementService.Get(m_intEffectiveSLAID, slaLoadSpan);
					
					if(changeRoute)
					{
						whoToNotify = (int)sla.ChangeReassignmentWhoToNotify;
					}
					else
					{
						whoToNotify = (int)sla.IncidentRouteWhoToNotify;
					}
					
					if(!SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
					{
						txtCurrentRepID.Value		= CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
					}

					// Comments are taken only when the setting notifies more than nobody or the
					// customer alone.
					if(whoToNotify == IncidentNotificationRecipient.None || whoToNotify == IncidentNotificationRecipient.Customer)
					{
						txtTakeRoutingComments.Value = "false";
					}
					else
					{
						txtTakeRoutingComments.Value = "true";
					}
				}
			}
		}

        private void DetermineUnroutableWorkItems()
        {
            // Each row names an item that will not be routed and why. The table is bound to the
            // prompt grid.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("NUMBER");
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("REASON");

            if (WorkItem is Incident)
            {
                IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
                incidentLoadSpan.Number.Load = true;
                incidentLoadSpan.Status.Type.Load = true;
                incidentLoadSpan.IsPendingApproval.Load = true;

                // Closed is added to the routable statuses so closed incidents come back and can
                // be reported.
                IncidentCollection incidents = IncidentCollectionService.GetByIds(incidentLoadSpan, GetTypesForRouting() | IncidentStatusTypes.Closed, txtSelectedIdentifiers.Value);

                foreach (Incident incident in incidents)
                {
                    // Closed is checked first, so a closed incident that is also pending approval
                    // is listed once, as Closed.
                    if (incident.Status.Type == IncidentStatusTypes.Closed)
                    {
                        DataRow drUnroutable = dataTable.NewRow();
                        drUnroutable["NUMBER"] = incident.Number;
                        drUnroutable["ID"] = incident.Identifier;
                        drUnroutable["REASON"] = "Closed";
                        dataTable.Rows.Add(drUnroutable);
                    }
                    else if (incident.IsPendingApproval)
                    {
                        DataRow drUnroutable = dataTable.NewRow();
                        drUnroutable["NUMBER"] = incident.Number;
                        drUnroutable["ID"] = incident.Identifier;
                        drUnroutable["REASON"] = "Pending Approval";
                        dataTable.Rows.Add(drUnroutable);
                    }
                }
            }
            else if (WorkItem is Change)
            {
                // Only changes replace the prompt text. Incidents keep the label as it is.
                Label1.Text = "The following changes will not be routed";
                ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);
                changeLoadSpan.Number.Load = true;
                changeLoadSpan.Status.Type.Load = true;

                // Changes are checked only for Closed. Pending approval is not considered for them
                // here.
                ChangeCollection changes = ChangeCollectionService.GetByIds(changeLoadSpan, (ChangeStatusTypes.Open | ChangeStatusTypes.Closed), txtSelectedIdentifiers.Value);

                foreach (Change change in changes)
                {
                    if (change.Status.Type == ChangeStatusTypes.Closed)
                    {
                        DataRow drUnroutable = dataTable.NewRow();
                        drUnroutable["NUMBER"] = change.Number;
                        drUnroutable["ID"] = change.Identifier;
                        drUnroutable["REASON"] = "Closed";
                        dataTable.Rows.Add(drUnroutable);
                    }
                }
            }

            // When anything is unroutable, the grid is bound and the flag that enables Back from
            // the method screen is set. On a postback the panel is left for the caller to show.
            if (dataTable.Rows.Count > 0)
            {
                dg_UnroutableIncidents.DataSource = dataTable;
                dg_UnroutableIncidents.DataBind();
                txtUnroutableIncidentsExist.Value = bool.TrueString;
                if (!IsPostBack)
                {
                    pnlUnroutableIncidents.Visible = true;
                }
                return;
            }

            // With nothing unroutable on first load, the dialog goes straight to method selection.
            // That auto-advance needs exactly one method already in the list.
            if (!IsPostBack)
            {
                SwitchToWizardScreen(RoutingWizardScreens.SELECT_METHOD);
                m_currentRoutingScreen = RoutingWizardScreens.SELECT_METHOD;
                if (lstRouteMethods.Items.Count == 1)
                {
                    lstRouteMethods.SelectedIndex = 0;
                    btnNext_Click(this, new EventArgs());
                    btnBack.Disabled = true;
                }
            }
        }

        protected void uxButton_MultiRoute_Click(object sender, EventArgs e)
        {
            // The module integer stored on first load picks the handler. An unknown value routes
            // nothing, but the window still closes.
            switch (Int32.Parse(txtModule.Value))
            {
                case QueryEngineModule.Incidents:
                    HandleIncidentMultiRoute();
                    break;
                case QueryEngineModule.Problems:
                    HandleProblemMultiRoute();
                    break;
                case QueryEngineModule.Changes:
                    HandleChangeMultiRoute();
                    break;
            }
            // Registered after the saves, so the dialog closes itself once the response reaches
            // the browser.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindow", "self.close()", true);
        }

        /// <summary>
        /// The load span must name every field read below, because fields not requested are not
        /// loaded. Items pending approval are skipped.
        /// </summary>
        private void HandleIncidentMultiRoute()
        {
            int whoToNotify = 0;
            // The span requests every field that the routing, history and notification code below
            // reads.
            IncidentLoadSpan loadLinkedWorkItems = new IncidentLoadSpan(false);
            loadLinkedWorkItems.Assignee.Load = true;
            loadLinkedWorkItems.Assignee.DisplayName.Load = true;
            loadLinkedWorkItems.Assignee.DefaultGroup.Load = true;
            loadLinkedWorkItems.PreviousAssignee.Load = true;
            loadLinkedWorkItems.PreviousAssignee.DisplayName.Load = true;
            loadLinkedWorkItems.CurrentSlaMatrix.Load = true;
            loadLinkedWorkItems.Number.Load = true;
            loadLinkedWorkItems.Author.Load = true;
            loadLinkedWorkItems.Category.Load = true;
            loadLinkedWorkItems.Customer.Load = true;
            loadLinkedWorkItems.Group.Load = true;
            loadLinkedWorkItems.Group.Name.Load = true;
            loadLinkedWorkItems.IssueDescription.Load = true;
            loadLinkedWorkItems.CreatedDate.Load = true;
            loadLinkedWorkItems.Priority.Load = true;
            loadLinkedWorkItems.IssueResolution.Load = true;
            loadLinkedWorkItems.EffectiveSla.IncidentRouteWhoToNotify.Load = true;
            loadLinkedWorkItems.IsPendingApproval.Load = true;
            loadLinkedWorkItems.RouteCount.Load = true;
            loadLinkedWorkItems.AssigneeTimelineEvents.Load = true;

            // Only routable statuses are loaded, so items reported as closed are skipped. Pending
            // ones are filtered inside the loop.
            IncidentCollection incidents = IncidentCollectionService.GetByIds(loadLinkedWorkItems, GetTypesForRouting(), txtSelectedIdentifiers.Value);

            // One timestamp is shared by every item in the batch and by its history entries.
            DateTime modifiedDate = DateTime.Now;
            bool saveCommentsToHistory = SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory;

            foreach (Incident incident in incidents)
            {
                if (!incident.IsPendingApproval)
                {
                    // The current assignee is captured before the assignment below overwrites it,
                    // so it can be compared and recorded as previous.
                    SupportRepresentative currentRep = new SupportRepresentative(incident.Assignee.Identifier);
                    // The new assignee is worked out again for every item. For load-balanced
                    // methods this reruns the candidate query each time, so successive items may
                    // go to different reps and the hidden assignee and group fields change between
                    // items.
                    incident.Assignee = new SupportRepresentative(GetNewAssigneeForMultiRoute().Identifier);

                    // An item is saved only when the chosen rep differs from the current one and
                    // IsNew is not set on it. Otherwise it is left unsaved.
                    if (incident.Assignee != currentRep && !incident.Assignee.IsNew)
                    {

                        incident.PreviousAssignee = new SupportRepresentative(currentRep.Identifier);
                        bool emailCustomer = false;

                        int groupId = incident.Group.Identifier;
                        string groupName = incident.Group.Name;

                        // The SLA's route setting drives both whether a notification is queued and
                        // whether the comment is added to it.
                        whoToNotify = (int)incident.EffectiveSla.IncidentRouteWhoToNotify;
                        if (whoToNotify == IncidentNotificationRecipient.Customer || whoToNotify == IncidentNotificationRecipient.None)
                        {
                            emailCustomer = false;
                        }
                        else
                        {
                            emailCustomer = true;
                        }

                        // If we need to clear the work history and notifications for this load balanced routing test do it here.
                        if (txtClearLoadBalRouteHistory.Value == "1")
                        {
                            // txtClearLoadBalRouteHistory is never reset during the batch, so once
                            // a retry sets it, every later item is cleared too.
                            IncidentService.ClearIncidentRouteHistory(incident);
                        }

                        // The group is parsed from the hidden field. For load-balanced methods
                        // GetLoadBalancedRepValues has just filled it. An empty value makes
                        // int.Parse throw.
                        incident.Group = new Group(int.Parse(txtSelectedAssigneeGroupID.Value));

                        incident.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        incident.ModifiedDate = modifiedDate;
                        // Incremented only on an actual reassignment, since unchanged items are
                        // skipped above.
                        incident.RouteCount += 1;

                        // A history entry is written only when the setting is on and a comment was
                        // typed. Example: "a<b" is saved as "Route Comments:" followed by a
                        // newline and "a&lt;b".
                        if (saveCommentsToHistory && !string.IsNullOrEmpty(txtRoutingComment.Value))
                        {
                            HistoryEntryData hed = new HistoryEntryData();
                            hed.DateCreated = modifiedDate;
                            hed.IncidentNumber = incident.Number;
                            hed.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
                            // The group recorded is the new assignee's default group, which the
                            // load span requested.
                            hed.RepGroupID = incident.Assignee.DefaultGroup.Identifier;
                            HistoryTypes incidentType = HistoryTypes.IncidentRep;

                            hed.TimeWorked = 0;

                            hed.Entry = String.Format("Route Comments:{0}{1}", Environment.NewLine, HttpUtility.HtmlEncode(txtRoutingComment.Value));

                            using(HistoryProxyService proxyService = new HistoryProxyService())
                            {
                                proxyService.SaveEntryToHistory(incidentType, hed);
                            }
                        }

                        // Any setting above None queues a notification, including Customer, which
                        // gets no comment text.
                        if (whoToNotify > IncidentNotificationRecipient.None)
                        {
                            IncidentNotification incidentNotification = null;

                            using (IncidentNotificationProxyService incidentNotifier = new IncidentNotificationProxyService())
                            {
                                incidentNotification = new IncidentNotification();
                                incidentNotification.EventType = IncidentNotifcationEvent.CurrentRep;
                                incidentNotification.Author = new SupportRepresentative(incident.Author.Identifier);
                                incidentNotification.Category = new Category(incident.Category.Identifier);
                                incidentNotification.CurrentRep = new SupportRepresentative(incident.Assignee.Identifier);
                                incidentNotification.Customer = new Customer(incident.Customer.Identifier);
                                incidentNotification.IncidentDescription = incident.IssueDescription;
                                incidentNotification.Incident = new Incident(incident.Identifier);
                                incidentNotification.IncidentNumber = incident.Number;
                                incidentNotification.IncidentOpenedDate = incident.CreatedDate;
                                incidentNotification.IncidentPriority = incident.Priority;
                                incidentNotification.IncidentResolution = incident.IssueResolution;
                                incidentNotification.PreviousRep = new SupportRepresentative(incident.PreviousAssignee.Identifier);
                                incidentNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

                                // The comment is added only when the setting notifies more than
                                // the customer alone.
                                if (txtRoutingComment.Value.Trim().Length > 0)
                                {
                                    if (emailCustomer)
                                    {
                                        incidentNotification.Message = "COMMENT: " + txtRoutingComment.Value;
                                    }
                                }

                                incidentNotifier.AddNotification(incidentNotification);
                            }
                        }

                        // The incident is saved first, and its statistics are updated from the
                        // saved state.
                        IncidentService.Save(incident);
                        StatisticsService.UpdateStatistics(incident);
                    }
                }
            }
        }

        private void HandleProblemMultiRoute()
        {
            int whoToNotify = 0;
            // Problems need fewer fields than incidents because their notification setting comes
            // from global configuration rather than an SLA.
            ProblemLoadSpan loadLinkedWorkItems = new ProblemLoadSpan(false);
            loadLinkedWorkItems.Assignee.Load = true;
            loadLinkedWorkItems.Assignee.DisplayName.Load = true;
            loadLinkedWorkItems.Assignee.DefaultGroup.Load = true;
            loadLinkedWorkItems.PreviousAssignee.Load = true;
            loadLinkedWorkItems.PreviousAssignee.DisplayName.Load = true;
            loadLinkedWorkItems.Number.Load = true;
            loadLinkedWorkItems.Author.Load = true;
            loadLinkedWorkItems.Category.Load = true;
            loadLinkedWorkItems.Group.Load = true;
            loadLinkedWorkItems.Group.Name.Load = true;
            loadLinkedWorkItems.CreatedDate.Load = true;
            loadLinkedWorkItems.Priority.Load = true;
            loadLinkedWorkItems.RouteCount.Load = true;
            loadLinkedWorkItems.AssigneeTimelineEvents.Load = true;

            // Only open problems are loaded, and no pending-approval check is made for them.
            ProblemCollection problems = ProblemCollectionService.GetByIds(loadLinkedWorkItems, ProblemStatusTypes.Open, txtSelectedIdentifiers.Value);

            DateTime modifiedDate = DateTime.Now;
            bool saveCommentsToHistory = SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory;
            foreach (Problem problem in problems)
            {
                // Captured before the assignment below so it can be compared and stored as the
                // previous assignee.
                SupportRepresentative currentRep = new SupportRepresentative(problem.Assignee.Identifier);
                problem.Assignee = new SupportRepresentative(GetNewAssigneeForMultiRoute().Identifier);

                // Skips problems whose chosen rep matches the current one or has IsNew set. Those
                // are not saved.
                if (problem.Assignee != currentRep && !problem.Assignee.IsNew)
                {                    
                    problem.PreviousAssignee = new SupportRepresentative(currentRep.Identifier);
                    bool emailCustomer = false;
                    
                    int groupId = problem.Group.Identifier;
                    string groupName = problem.Group.Name;

                    // Every problem in the batch uses the same global setting, so emailCustomer is
                    // the same for all of them.
                    whoToNotify = (int)SysConfig.Problem.NotifyOnReassignment;
                    if (whoToNotify == IncidentNotificationRecipient.Customer || whoToNotify == IncidentNotificationRecipient.None)
                    {
                        emailCustomer = false;
                    }
                    else
                    {
                        emailCustomer = true;
                    }

                    // If we need to clear the work history and notifications for this load balanced routing test do it here.
                    if (txtClearLoadBalRouteHistory.Value == "1")
                    {
                        ProblemService.ClearProblemRouteHistory(problem);
                    }

                    problem.RouteCount += 1;
                    problem.Group = new Group(int.Parse(txtSelectedAssigneeGroupID.Value));

                    problem.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    problem.ModifiedDate = modifiedDate;

                    // Stored through ProblemWorkHistoryService, with the comment HTML-encoded as
                    // for incidents.
                    if (saveCommentsToHistory && !string.IsNullOrEmpty(txtRoutingComment.Value))
                    {
                        ProblemWorkHistory pwh = new ProblemWorkHistory();
                        pwh.CreatedDate = modifiedDate;
                        pwh.ProblemNumber = problem.Number;
                        pwh.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        pwh.TimeWorked = 0;
                        pwh.Entry = String.Format("Route Comments:{0}{1}", Environment.NewLine, HttpUtility.HtmlEncode(txtRoutingComment.Value));
                        ProblemWorkHistoryService.Save(pwh);
                    }

                    // Queued through ProblemNotificationService. Unlike the incident path, no
                    // statistics update follows the save.
                    if (whoToNotify > IncidentNotificationRecipient.None)
                    {
                        ProblemNotification pn = new ProblemNotification();
                        pn.ProblemEvent = ProblemNotificationEvent.CurrentRep;
                        pn.Author = new SupportRepresentative(problem.Author.Identifier);
                        pn.Assignee = new SupportRepresentative(problem.Assignee.Identifier);
                        pn.Problem = new Problem(problem.Identifier);
                        pn.ProblemNumber = problem.Number;
                        pn.DateCreated = modifiedDate;
                        pn.OldAssignee = new SupportRepresentative(problem.PreviousAssignee.Identifier);
                        pn.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        if (txtRoutingComment.Value.Trim().Length > 0)
                        {
                            if (emailCustomer)
                            {
                                pn.Message = "COMMENT: " + txtRoutingComment.Value;
                            }
                        }
                        ProblemNotificationService.Save(pn);
                    }
                    ProblemService.Save(problem);
                }
            }
        }

		private void HandleChangeMultiRoute()
		{
			int whoToNotify						= 0;
			ChangeLoadSpan loadLinkedWorkItems = new ChangeLoadSpan(false);
			loadLinkedWorkItems.Assignee.Load = true;
			loadLinkedWorkItems.Assignee.DisplayName.Load = true;
			loadLinkedWorkItems.Assignee.DefaultGroup.Load = true;
			loadLinkedWorkItems.PreviousAssignee.Load = true;
			loadLinkedWorkItems.PreviousAssignee.DisplayName.Load = true;
			loadLinkedWorkItems.Number.Load = true;
			loadLinkedWorkItems.Author.Load = true;
			loadLinkedWorkItems.Category.Load = true;
			loadLinkedWorkItems.Group.Load = true;
			loadLinkedWorkItems.Group.Name.Load = true;
			loadLinkedWorkItems.CreatedDate.Load = true;
			loadLinkedWorkItems.Priority.Load = true;
            loadLinkedWorkItems.RouteCount.Load = true;
			loadLinkedWorkItems.EffectiveSla.ChangeReassignmentWhoToNotify.Load = true;
			loadLinkedWorkItems.AssigneeTimelineEvents.Load = true;

			// Only open changes are loaded, matching the status filter of the unroutable check.
			ChangeCollection changes = ChangeCollectionService.GetByIds(loadLinkedWorkItems, ChangeStatusTypes.Open, txtSelectedIdentifiers.Value);

			DateTime modifiedDate = DateTime.Now;
			bool saveCommentsToHistory = SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory;
							
			foreach (Change change in changes)
			{
				// Captured before the assignment below so it can be compared and stored as the
				// previous assignee.
				SupportRepresentative currentRep = new SupportRepresentative(change.Assignee.Identifier);
				change.Assignee = new SupportRepresentative(GetNewAssigneeForMultiRoute().Identifier);

                // Skips changes whose chosen rep matches the current one or has IsNew set. Those
                // are not saved.
                if (change.Assignee != currentRep && !change.Assignee.IsNew)
				{
					change.PreviousAssignee = new SupportRepresentative(currentRep.Identifier);
					bool emailCustomer					= false;
						
					int groupId = change.Group.Identifier;
					string groupName = change.Group.Name;

                    // Each change uses its own effective SLA's reassignment setting.
                    whoToNotify = (int)change.EffectiveSla.ChangeReassignmentWhoToNotify;
					if (whoToNotify == IncidentNotificationRecipient.Customer ||
						whoToNotify == IncidentNotificationRecipient.None)
					{
						emailCustomer = false;
					}
					else
					{
						emailCustomer = true;
					}

					// If we need to clear the work history and notifications for this load balanced routing test do it here.
					if (txtClearLoadBalRouteHistory.Value == "1")
					{
						ChangeService.ClearChangeRouteHistory(change);
					}

					change.RouteCount += 1;
					change.Group = new Group(int.Parse(txtSelectedAssigneeGroupID.Value));

					change.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
					change.ModifiedDate = modifiedDate;

					if(saveCommentsToHistory && !String.IsNullOrEmpty(txtRoutingComment.Value))
					{
						ChangeWorkHistory cwh = new ChangeWorkHistory();
						cwh.CreatedDate = modifiedDate;
						cwh.ChangeNumber = change.Number;
						cwh.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
						cwh.TimeWorked = 0;
						cwh.Entry = String.Format("Route Comments:{0}{1}", Environment.NewLine, HttpUtility.HtmlEncode(txtRoutingComment.Value));
						ChangeWorkHistoryService.Save(cwh);
					}

					// Any setting above None saves a change notification. The comment is attached
					// only when emailCustomer is true.
					if(whoToNotify > IncidentNotificationRecipient.None)
					{
						ChangeNotification cn			= new ChangeNotification();
						cn.ChangeEvent					= ChangeNotificationEvent.CurrentRep;
						cn.Author						= new SupportRepresentative(change.Author.Identifier);
						cn.Assignee						= new SupportRepresentative(change.Assignee.Identifier);
						cn.Change						= new Change(change.Identifier);
						cn.ChangeNumber					= change.Number;
						cn.DateCreated					= modifiedDate;
						cn.OldAssignee					= new SupportRepresentative(change.PreviousAssignee.Identifier);
						cn.InitiatingSupportRep			= new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
						if (txtRoutingComment.Value.Trim().Length > 0)
						{
							if (emailCustomer)
							{
								cn.Message = "COMMENT: " + txtRoutingComment.Value;
							}
						}
						ChangeNotificationService.Save(cn);
					}
					ChangeService.Save(change);
				}
			}
		}

        private SupportRepresentative GetNewAssigneeForMultiRoute()
		{
			// This default rep is what comes back for skill and location-by-skill methods, and for
			// a load-balanced method that found no candidate.
			SupportRepresentative repAssignee	= new SupportRepresentative();

            switch (m_currentRoutingMethod)
			{
				// Standard methods reuse the same assignee ID from the hidden field for every item
				// in the batch.
				case RoutingOption.BY_GROUP_STANDARD:
				case RoutingOption.BY_LOCATION_STANDARD:
				case RoutingOption.BY_NAME_STANDARD:
					repAssignee = new SupportRepresentative(int.Parse(txtSelectedAssigneeID.Value));
					break;

				case RoutingOption.BY_GROUP_LOAD_BALANCED:
				case RoutingOption.BY_LOCATION_LOAD_BALANCED:
				case RoutingOption.BY_NAME_LOAD_BALANCED:
					// Load-balanced methods refresh the hidden assignee and group fields on each
					// call. "0" marks no candidate.
					GetLoadBalancedRepValues();
                    if (txtSelectedAssigneeID.Value != "0")
                    {
                        repAssignee = new SupportRepresentative(int.Parse(txtSelectedAssigneeID.Value));
                    }
					break;
			}

			return repAssignee;
		}

		private void GetLoadBalancedRepValues()
		{
			// Mirrors HandleLoadBalancedRoute, except that the result goes into hidden fields
			// instead of the confirmation screen.
			DataSet ds					= null;
			int currentAssigneeID		= 0;
			int currentGroupID			= 0;
			
			IncidentRoutingService irs = new IncidentRoutingService(m_intCurrentAssigneeID);
			try
			{
				// Key extraction is the same as in HandleLoadBalancedRoute. For by-name load
				// balancing nothing is selected, so both keys stay 0.
				if(lstKeys.SelectedItem != null)
				{
					if(txtRouteKey.Value != string.Empty)
					{
						if(m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_STANDARD || m_currentRoutingMethod == RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED)
						{
							currentAssigneeID	= Int32.Parse(lstKeys.SelectedItem.Value);
							currentGroupID		= Int32.Parse(txtRouteKey.Value);
						}
						else
						{
							currentAssigneeID  = Int32.Parse(lstKeys.SelectedItem.Value);
						}
					}
					else
					{
						currentAssigneeID = Int32.Parse(lstKeys.SelectedItem.Value);
					}
				}
				IncidentRouteMethod irm;
				switch (m_currentRoutingMethod)
				{
                
					case RoutingOption.BY_GROUP_LOAD_BALANCED:
						irm = IncidentRouteMethod.Group;
						break;

					case RoutingOption.BY_LOCATION_LOAD_BALANCED:
						irm = IncidentRouteMethod.Location;
						break;

					case RoutingOption.BY_SKILL_LOAD_BALANCED:
						irm = IncidentRouteMethod.Skill;
						break;

					case RoutingOption.BY_LOCATION_BY_SKILL_LOAD_BALANCED:
						irm = IncidentRouteMethod.LocationBySkill;
						break;

					default:
					    irm = IncidentRouteMethod.ByName;
						break;
				}
                // First attempt, with the same role-based choice of overload as the single-item
                // path.
                if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                {
                    ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, false, CurrentRepProxyService.SupportRepresentative.Identifier);
                }
                else
                {
				    ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, false);
                }
				// On no candidates, the clear flag is set and the query is retried with true. The
				// multi-route handlers check the flag right after this returns, so it takes effect
				// from the current item onward.
				if(ds.Tables[0].Rows.Count == 0)
				{		    
					txtClearLoadBalRouteHistory.Value = "1";
                    if (SysConfig.Global.PermissionsEnabled && CurrentRepProxyService.IsInRole(RouteByGroupPermission))
                    {
                        ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, true, CurrentRepProxyService.SupportRepresentative.Identifier);
                    }
                    else
                    {
                        ds = irs.GetRoutingCandidates(irm, true, currentAssigneeID, currentGroupID, WorkItem, true);
                    }
				}

                // The first row supplies the assignee and group. Example: a first row with ID 17
                // and ID_GROUP 4 writes "17" and "4".
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtSelectedAssigneeID.Value = ds.Tables[0].Rows[0]["ID"].ToString();
                    txtSelectedAssigneeGroupID.Value = ds.Tables[0].Rows[0]["ID_GROUP"].ToString();
                }
                else
                {
                    // "0" is the sentinel that GetNewAssigneeForMultiRoute checks. The group field
                    // becomes "0" as well.
                    txtSelectedAssigneeID.Value = "0";
                    txtSelectedAssigneeGroupID.Value = "0";
                }
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
            }
		}

        private IncidentStatusTypes GetTypesForRouting()
        {
            // These flags combine into one status filter. The unroutable check adds Closed on top
            // of it.
            return IncidentStatusTypes.Open | IncidentStatusTypes.Suspended | IncidentStatusTypes.Reopened;
        }

        /// <summary>
        /// The integer value of each member (BY_GROUP_STANDARD is 0, BY_SKILL_STANDARD is 6) is
        /// used as the list item value, stored in txtRoutingMethod and sent as RoutingMethod to the
        /// rep-selection page. Member order therefore has to stay fixed.
        /// </summary>
        public enum RoutingOption
        {
            BY_GROUP_STANDARD,
            BY_GROUP_LOAD_BALANCED,
            BY_LOCATION_STANDARD,
            BY_LOCATION_LOAD_BALANCED,
            BY_NAME_STANDARD,
            BY_NAME_LOAD_BALANCED,
            BY_SKILL_STANDARD,
            BY_SKILL_LOAD_BALANCED,
            BY_LOCATION_BY_SKILL_STANDARD,
            BY_LOCATION_BY_SKILL_LOAD_BALANCED
        }
    }
}
