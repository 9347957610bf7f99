/*
 * Drives a designer page where an administrator edits an end-user desktop: its theme, home page
 * title and text, navigation layout, and home page components shown as draggable RadDock panels.
 * Page_Init loads the desktop named by the query string ID on the first request and puts its dock
 * states and components into Session. On every request it rebuilds the open docks from those
 * states. Adding a component creates a dock whose Tag links it to a session component.
 * Submit_OnClick rebuilds the component list from the docks' content controls, validates it,
 * serializes the layout and saves. The hidden txtID field carries the identifier across postbacks,
 * and the session keys are fixed strings, not per desktop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Net;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Web.UI.Configuration;
using Fenvolia.cSupport.DomainObjects;


namespace Fenvolia.Desktop.UserControls.Configuration.CustomerManagement
{
    public partial class EndUserDesktopDesign : System.Web.UI.UserControl
    {
        #region Private Properties

        /// <summary>
        /// Starts at -1. Page_Init sets it from the query string on the first request, where 0
        /// means a new desktop. Page_Load reads it back from txtID on postbacks, and Submit_OnClick
        /// sets it from the identifier Save returns.
        /// </summary>
        private int _identifier = -1;
        /// <summary>
        /// Supplies the theme list through EudThemes, used for the first fill of the theme dropdown
        /// and for its rebuild after the theme builder closes.
        /// </summary>
        private Fenvolia.cSupport.Web.UI.Configuration.Utilities _utilities = new Fenvolia.cSupport.Web.UI.Configuration.Utilities();
        private EndUserDesktop _endUserDesktop;
        /// <summary>
        /// When the field is null the getter returns a new, empty EndUserDesktop without storing
        /// it, so callers never receive null. On requests where Page_Init did not load a desktop,
        /// each read yields a separate empty instance.
        /// </summary>
        private EndUserDesktop endUserDesktop
        {
            get
            {
                if (_endUserDesktop == null)
                {
                    return new EndUserDesktop();
                }
                return _endUserDesktop;
            }
            set
            {
                _endUserDesktop = value;
            }
        }
        #endregion Private Properties

        #region Page Events

        /// <summary>
        /// This is the first method fired on the page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Init(object sender, EventArgs e)
        {
            // The desktop is loaded only on the first request. On postbacks the dock states come
            // from the Session value kept by the save-layout handlers.
            if (!IsPostBack)
            {
                // GetQueryStringId yields 0 for a missing, "0" or non-numeric ID, so only a
                // positive value means an existing desktop.
                _identifier = GetQueryStringId();
                // Stored in the hidden field so Page_Load and Submit_OnClick can recover the
                // identifier on postbacks, when the query string is not reread.
                txtID.Value = _identifier.ToString();

                if (_identifier > 0)
                {
                    endUserDesktop = EndUserDesktopService.Get(_identifier);
                    // The saved layout string becomes the DockState list that drives dock creation
                    // below. The components go into Session so LoadDockContent can find each one
                    // by the dock's Tag.
                    CurrentDockStates = DeserializeHomePageComponentLayout(endUserDesktop.Features.HomePageComponentLayout);
                    CurrentEudPortalComponents = endUserDesktop.Features.HomePageComponents;

                    ApplyNavigationLayoutStyleToZones(endUserDesktop.Features.NavigationLayout);
                }
                else
                {
                    // A new desktop starts with no docks, so states left in Session under the
                    // shared key by an earlier edit are discarded.
                    CurrentDockStates.Clear();
                }
            }

            // Dynamically created docks must be recreated on every request, postbacks included,
            // and during Init. This lets RadDockLayout apply their positions and raise their
            // Command and DockPositionChanged events. Closed docks are skipped, so closing one
            // removes it on the next request.
            foreach (DockState state in CurrentDockStates)
            {
                if (!state.Closed)
                {
                    RadDock dock = CreateRadDockFromState(state);
                    RadDockLayout1.Controls.Add(dock);
                    CreateSaveStateTrigger(dock);
                    // false marks an existing dock: its content is restored from the session
                    // component whose UniqueName equals dock.Tag, not from the add-component form.
                    LoadDockContent(dock, false);
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The guard keeps the script include from being registered twice under the same key.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("ConfigurationEUDDesignJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("ConfigurationEUDDesignJavascript", ResolveClientUrl("EndUserDesktopDesign.ascx.js"));
            }

            #region Handle Events
            // Reset on every request; only uxButton_UpdateThemes_Click can turn it back on for the
            // response it handles.
            uxRadWindow_ThemeBuilder.VisibleOnPageLoad = false;
            // Cancel navigates in the browser without a postback, so unsaved changes on the page
            // are dropped.
            uxButton_Cancel.Attributes.Add("onclick", string.Format("self.location.href='{0}'",
                Page.ResolveClientUrl("~/Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx?menuid=endUserDesktop")));

            // Knowledge feedback and usefulness sections start hidden when the matching feature is
            // off; the selection-change handler also shows them only when their flags are set.
            if (!Page.IsPostBack && (!SysConfig.Knowledge.UseFeedback))
            {
                uxDivKnowledgeSearchBar.Style.Add("display", "none");
            }

            if (!Page.IsPostBack && (!SysConfig.Knowledge.UseUsefulness))
            {
                uxDivUsefulnessEnable.Style.Add("display", "none");
            }

            if (uxDropDownListHomePageComponents.Attributes["onchange"] == null)
            {
                // The feature flags are passed as lowercase JavaScript literals ("true"/"false")
                // so the client handler can show the same sections the server switch would.
                uxDropDownListHomePageComponents.Attributes.Add("onchange", string.Format("javascript:AdjustItemDetails(this, {0}, {1})", SysConfig.Knowledge.UseFeedback.ToString().ToLower(), SysConfig.Knowledge.UseUsefulness.ToString().ToLower()));
            }

            #endregion Handle Events

            if (Page.IsPostBack)
            {
                try
                {
                    // If the hidden field does not parse, _identifier stays -1, and the theme
                    // builder URL below gets ID=-1.
                    _identifier = int.Parse(txtID.Value);
                }
                catch
                {
                    // Not critical, leave _identifier -1
                }
            }
            else
            {
                foreach (ListItem item in _utilities.EudThemes())
                {
                    // Only the display text changes; the value stays "TEMPLATE", so that is what
                    // is saved as the Theme.
                    if (item.Value == "TEMPLATE")
                    {
                        item.Text = "Default";
                    }

                    uxDropDownListThemeName.Items.Add(item);
                }

                // _identifier and endUserDesktop were both set in Page_Init during this same first
                // request.
                if (_identifier >= 1)
                {
                    LoadFieldValues(endUserDesktop);
                }
                else
                {
                    // New desktops preselect "Classic" when the theme list has it. Otherwise the
                    // dropdown keeps its default first-item selection.
                    ListItem classic = uxDropDownListThemeName.Items.FindByValue("Classic");
                    if (classic != null)
                    {
                        classic.Selected = true;
                    }
                }

                // Formats 98.5 with the same "{0:N2}" pattern BuildWidthList uses for item values
                // (for example "98.50"), so the full-width entry is found and selected under any
                // current culture.
                BuildWidthList(uxDropDownListComponentWidth, string.Format("{0:N2}", 98.5M));

                // For an existing desktop, LoadFieldValues has already selected the saved layout
                // in the radio list, so the page preview matches it.
                ApplyNavigationLayoutToPage((EudNavigationLayout)int.Parse(uxRadioButtonListNavigationLayout.SelectedValue));

                // Runs only on the first request, so the work item entries are appended once after
                // any items the list already holds.
                LoadWorkItemTypes();
            }

            // Rebuilt on every request so the theme builder opens with the current theme and
            // identifier. Note that {1} is the ID and {0} the theme.
            uxRadWindow_ThemeBuilder.NavigateUrl = string.Format("~/Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx?ID={1}&SelectedTheme={0}", uxDropDownListThemeName.SelectedValue, _identifier);
        }

        /// <summary>
        /// Creates the components width list
        /// </summary>
        /// <param name="dropDownList">The drop down list</param>
        /// <param name="selectedValue">The value to select</param>
        private void BuildWidthList(DropDownList dropDownList, string selectedValue)
        {
            // You can change this here can change the width list on the fly
            decimal halfWidthValue = (decimal)49;
            // Item values become "49.00" and "98.50" under a period-decimal culture.
            // LoadDockContent parses them back to doubles, and 98.5 is the value it tests for
            // full-width spacers.
            decimal fullWidthValue = (decimal)98.5;

            dropDownList.Items.Clear();
            dropDownList.Items.Add(new ListItem("50%", string.Format("{0:N2}", halfWidthValue)));
            dropDownList.Items.Add(new ListItem("100%", string.Format("{0:N2}", fullWidthValue)));

            // A null or unmatched value leaves the list's default selection, the first item,
            // "50%".
            if (selectedValue != null)
            {
                if (dropDownList.Items.FindByValue(selectedValue) != null)
                {
                    dropDownList.Items.FindByValue(selectedValue).Selected = true;
                }
            }
        }

        /// <summary>
        /// An empty Features.URL falls back to SysConfig.Global.UserClientURL. Any other value,
        /// null included, is returned unchanged.
        /// </summary>
        private string GetEUDURL()
        {
            if (endUserDesktop.Features.URL == string.Empty)
            {
                return SysConfig.Global.UserClientURL;
            }

            return endUserDesktop.Features.URL;
        }

        protected void Submit_OnClick(object sender, EventArgs e)
        {
            // This local shadows the endUserDesktop property, so the rest of the method works only
            // on the instance loaded or created here.
            EndUserDesktop endUserDesktop = null;
            // Disposed in the finally block of the save step.
            ConfigEUDProxyService service = new ConfigEUDProxyService();

            try
            {
                // Any failure, such as an unparsable txtID or a failed load, is swallowed and
                // replaced by a new empty desktop.
                endUserDesktop = EndUserDesktopService.Get(int.Parse(txtID.Value));
            }
            catch
            {
                endUserDesktop = new EndUserDesktop();
            }

            // A null navigator ends the submit without saving and without any message from this
            // method.
            endUserDesktop.Navigator = uxEUDNavigatorNewStyle.GetNavigator();

            if (endUserDesktop.Navigator == null)
            {
                return;
            }

            endUserDesktop.Features.Theme = uxDropDownListThemeName.SelectedValue;
            endUserDesktop.Features.HomePageTitle = txtHomePageTitle.Text.Trim();
            endUserDesktop.Features.HomePageContent = txtHomePageContent.Text.Trim();
            endUserDesktop.Features.NavigationLayout = (EudNavigationLayout)int.Parse(uxRadioButtonListNavigationLayout.SelectedValue);
            // Besides building the string, this call refreshes CurrentDockStates from the layout's
            // registered docks.
            endUserDesktop.Features.HomePageComponentLayout = GetHomePageComponentLayoutFromState();
            endUserDesktop.Features.EnableHomePageComponentReposition = uxToggleButtonEnableComponentReposition.On;

            string validate = string.Empty;

            // The component list is rebuilt from scratch from the open docks, so removed or closed
            // components drop out of the saved desktop.
            endUserDesktop.Features.HomePageComponents.Clear();

            foreach (RadDock dock in RadDockLayout1.RegisteredDocks)
            {
                // Closed docks are left out; the Close handler moves them to the hidden panel
                // rather than deleting them.
                if (!dock.Closed)
                {
                    foreach (Control control in dock.ContentContainer.Controls)
                    {
                        if (control is EudPortalComponentControl)
                        {
                            EudPortalComponentControl componentControl = (EudPortalComponentControl)control;
                            EudPortalComponent component = CreateEudComponentFromControl(componentControl);
                            // The dock's Tag replaces the control-derived name. For a dock added
                            // in this session both are the same: control ID
                            // "RadDock<guid>_HomePageComponent" becomes the component's UniqueName
                            // and then the dock's Tag. Saved components thus keep the key
                            // LoadDockContent uses to match them later.
                            component.UniqueName = dock.Tag;
                            component.EudID = endUserDesktop.Identifier;
                            // Messages from every component are concatenated; each ends with the
                            // text \r\n, which the alert's JavaScript string turns into a line
                            // break.
                            validate += ValidateEudPortalComponent(component);

                            endUserDesktop.Features.HomePageComponents.Add(component);
                        }
                    }
                }
            }

            // Any validation message stops the submit before saving, so nothing is persisted, and
            // the messages are shown in one alert.
            if (validate != string.Empty)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "selectRouteKeyJS", "alert('" + validate + "');", true);
                return;
            }

            try
            {
                // Only a positive identifier is written back to txtID, so later submits of a newly
                // created desktop load and update that record.
                _identifier = EndUserDesktopService.Save(endUserDesktop);

                if (_identifier > 0)
                {
                    txtID.Value = _identifier.ToString();
                }

                uxEUDNavigatorNewStyle.UpdateNavItemDetailsDisplay();

                // The flag is set by uxButtonAddComponent_OnClick. When set, every stored layout
                // preference for this desktop is overwritten with the new layout so users see
                // added components. It is then reset so later saves leave preferences alone.
                if (uxHiddenField_ReloadSettings.Value == "true")
                {
                    EntityQuery query = new EntityQuery();
                    query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("EudID", EntityQuery.SearchFilterCondition.Is, _identifier));
                    EudHomePageLayoutPreferenceCollection preferences = EudHomePageLayoutPreferenceCollectionService.Get(query, new EudHomePageLayoutPreferenceLoadSpan(true));
                    foreach (EudHomePageLayoutPreference preference in preferences)
                    {
                        preference.HomePageLayout = endUserDesktop.Features.HomePageComponentLayout;
                        EudHomePageLayoutPreferenceService.Save(preference);
                    }

                    uxHiddenField_ReloadSettings.Value = "false";
                }
                
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "confirmSubmitJS", "alert('Your configuration changes have been saved and will take effect immediately.')", true);
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException ex)
            {
                // Apostrophes are encoded as %27 so the message cannot end the single-quoted
                // JavaScript string; unescape restores them in the browser.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "duplicateEntryJS", "alert(unescape('" + ex.Message.Replace("'", "%27") + "'))", true);
                return;
            }
            finally
            {
                // Runs after a successful save and after a duplicate entry. Other exceptions still
                // propagate once Dispose has run.
                service.Dispose();
            }
        }

        /// <summary>
        /// Returns an empty string when the component is valid; otherwise it returns one line per
        /// problem. A title is required for every type; Spacer passes because LoadDockContent
        /// labels it "Spacer".
        /// </summary>
        private string ValidateEudPortalComponent(EudPortalComponent componentToAdd)
        {
            string message = string.Empty;

            if (componentToAdd.Title == string.Empty)
            {
                message = message + string.Format("{0} component requires a title.\\r\\n", componentToAdd.Type.ToString());
            }

            if (componentToAdd.Type == EudPortalComponentType.URLViewer)
            {
                Uri componentUri;
                // Only absolute http or https addresses pass. A relative path fails TryCreate, and
                // an ftp address fails the scheme check.
                if (!Uri.TryCreate(componentToAdd.Parameter_1, UriKind.Absolute, out componentUri)
                    || (componentUri.Scheme != Uri.UriSchemeHttp && componentUri.Scheme != Uri.UriSchemeHttps))
                {
                    message += string.Format("{0} component requires a valid URL.\\r\\n", componentToAdd.Type.ToString());
                }
            }

            return message;
        }

        protected void uxRadioButtonListNavigationLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyNavigationLayoutToPage((EudNavigationLayout)int.Parse(uxRadioButtonListNavigationLayout.SelectedValue));
        }

        protected void uxDropDownListHomePageComponents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every optional section is first reset to its default visibility; the switch then
            // reveals only the ones the chosen type needs. Types not listed keep the base fields
            // only.
            uxDivFaqTopicLabel.Style.Add("display", "none");
            uxDivNonSpacerFields.Style.Add("display", "inline");
            uxDivDetailPageTitle.Style.Add("display", "inline");
            uxDivWorkItemType.Style.Add("display", "none");
            uxDivURLViewer.Style.Add("display", "none");
            uxDivKnowledgeSearchBar.Style.Add("display", "none");
            uxDivUsefulnessEnable.Style.Add("display", "none");

            // Dropdown values are the integer values of EudPortalComponentType.
            EudPortalComponentType selectedValue = (EudPortalComponentType)int.Parse(uxDropDownListHomePageComponents.SelectedValue);

            switch ((int)selectedValue)
            {
                case EudPortalComponentType.Faqs:
                    {
                        uxDivFaqTopicLabel.Style.Add("display", "inline");
                        break;
                    }
                case EudPortalComponentType.KnowledgeSearch:
                    {
                        // Knowledge options appear only when their global feature flags are set,
                        // matching the initial hiding in Page_Load.
                        if (SysConfig.Knowledge.UseFeedback)
                        {
                            uxDivKnowledgeSearchBar.Style.Add("display", "inline");
                        }

                        if (SysConfig.Knowledge.UseUsefulness)
                        {
                            uxDivUsefulnessEnable.Style.Add("display", "inline");
                        }

                        break;
                    }
                case EudPortalComponentType.WorkItemViewer:
                    {
                        uxDivWorkItemType.Style.Add("display", "inline");
                        break;
                    }
                case EudPortalComponentType.Spacer:
                    {
                        // A spacer has no title, width or other settings to show, so the shared
                        // field block is hidden too.
                        uxDivNonSpacerFields.Style.Add("display", "none");
                        break;
                    }
                case EudPortalComponentType.URLViewer:
                    {
                        uxDivURLViewer.Style.Add("display", "inline");
                        // URL viewers show the URL field but hide the detail page title field.
                        uxDivDetailPageTitle.Style.Add("display", "none");
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// RadDockLayout asks for positions while it loads; each dock's zone and index come from
        /// the session states, keyed by the dock's UniqueName.
        /// </summary>
        protected void RadDockLayout1_LoadDockLayout(object sender, DockLayoutEventArgs e)
        {
            foreach (DockState state in CurrentDockStates)
            {
                e.Positions[state.UniqueName] = state.DockZoneID;
                e.Indices[state.UniqueName] = state.Index;
            }
        }

        protected void RadDockLayout1_SaveDockLayout(object sender, DockLayoutEventArgs e)
        {
            // Capturing all registered dock states here lets the next request's Page_Init recreate
            // docks with their moved, resized or closed state.
            CurrentDockStates = RadDockLayout1.GetRegisteredDocksState();
        }

        /// <summary>
        /// Backed by Session under a fixed key. The getter stores and returns a new empty
        /// collection when none exists, so it never returns null.
        /// </summary>
        private EudPortalComponentCollection CurrentEudPortalComponents
        {
            get
            {
                EudPortalComponentCollection components = (EudPortalComponentCollection)Session["EndUserDesktopPage_CurrentEudPortalComponents"];

                if (Object.Equals((object)components, null))
                {
                    components = new EudPortalComponentCollection();
                    Session["EndUserDesktopPage_CurrentEudPortalComponents"] = components;
                }

                return components;
            }
            set
            {
                Session["EndUserDesktopPage_CurrentEudPortalComponents"] = value;
            }
        }

        /// <summary>
        /// Same Session pattern as the components. Page_Init, LoadDockLayout and the layout
        /// serializer all read from here.
        /// </summary>
        private List<DockState> CurrentDockStates
        {
            get
            {
                List<DockState> states = (List<DockState>)Session["EndUserDesktopPage_CurrentDockStates"];

                if (Object.Equals(states, null))
                {
                    states = new List<DockState>();
                    Session["EndUserDesktopPage_CurrentDockStates"] = states;
                }

                return states;
            }
            set
            {
                Session["EndUserDesktopPage_CurrentDockStates"] = value;
            }
        }

        protected void ApplyNavigationLayoutStyleToZones(EudNavigationLayout layout)
        {
            string cssClass = string.Empty;

            if (layout == EudNavigationLayout.Top)
            {
                cssClass = " OneColumnWidthWithTopNavigation";
            }

            // The first registered zone always gets "OneColumnDesign", plus "
            // OneColumnWidthWithTopNavigation" for the Top layout. This assumes the layout has at
            // least one registered zone.
            RadDockLayout1.RegisteredZones[0].CssClass = "OneColumnDesign" + cssClass;
        }

        /// <summary>
        /// Creates appropriate EudPortalComponent control and adds it to a RadDock content container.
        /// If dock is new, sets default width and gets data from UI controls to correctly initialize
        /// new component. Otherwise, gets data from existing EudPortalComponent to initialize new
        /// component.
        /// </summary>
        /// <param name="dock"></param>
        private void LoadDockContent(RadDock dock, bool newDock)
        {
            // Each call creates a new content control. Subscribing to WidthChanged lets the
            // control's width picker resize its parent dock through content_WidthChanged.
            EudPortalComponentControl content = (EudPortalComponentControl)LoadControl(ResolveUrl("EudPortalComponentControl.ascx"));
            content.ParentDockID = dock.ID;
            content.WidthChanged += new EudPortalComponentControl.WidthChangedEventHandler(content_WidthChanged);

            if (endUserDesktop != null)
            {
                EudPortalComponent component;
                
                if (!newDock)
                {
                    // A recreated dock with no Tag cannot be matched to a component. It gets no
                    // content, and the return also skips the skin and spacer styling below.
                    if (String.IsNullOrEmpty(dock.Tag))
                    {
                        return;
                    }

                    SearchByUniqueNamePredicate predicate = new SearchByUniqueNamePredicate();
                    predicate.UniqueNameEquals = dock.Tag;
                    // Matches the dock to its session component by UniqueName. The session
                    // collection is filled by Page_Init from the saved desktop and by each
                    // add-component call.
                    component = CurrentEudPortalComponents.Find(predicate.Search);

                    content.ComponentType = component.Type;
                    content.ComponentLabel = component.Title;
                    content.ComponentDetailPageTitle = component.DetailPageTitle;
                    // Width comes from the dock's restored state, not from the component, so
                    // resizes kept in the dock state carry through.
                    content.Width = dock.Width.Value;
                    content.ID = dock.ID + "_HomePageComponent";

                    if (content.ComponentType == EudPortalComponentType.Faqs)
                    {
                        content.FaqsTopicsLabel = component.Parameter_1;
                    }
                    else if (content.ComponentType == EudPortalComponentType.URLViewer)
                    {
                        content.CustomURL = component.Parameter_1;
                    }
                    else if (content.ComponentType == EudPortalComponentType.WorkItemViewer)
                    {
                        content.WorkItemType = component.WorkItemQueryType;
                    }
                    else if (content.ComponentType == EudPortalComponentType.KnowledgeSearch)
                    {
                        // KnowledgeSearch settings are stored as bool strings written by
                        // CreateEudComponentFromControl. An empty Parameter_3 is read as false.
                        content.EnableKnowledgeFeedback = bool.Parse(component.Parameter_1);
                        content.KnowledgeFeedbackCommentsVisible = bool.Parse(component.Parameter_2);
                        content.EnableKnowledgeUsefulness = string.IsNullOrEmpty(component.Parameter_3) ? false : bool.Parse(component.Parameter_3);
                    }
                }
                else
                {
                    // A new dock takes every setting from the add-component form. Fields that do
                    // not apply to the chosen type are filled anyway, and
                    // CreateEudComponentFromControl keeps only the relevant ones.
                    content.ComponentType = (EudPortalComponentType)int.Parse(uxDropDownListHomePageComponents.SelectedValue);
                    content.ID = dock.ID + "_HomePageComponent";
                    content.ComponentLabel = uxTextBoxComponentTitle.Text.Trim();
                    if (content.ComponentType == EudPortalComponentType.Spacer)
                    {
                        // Spacers get the fixed label "Spacer" so the title check in
                        // ValidateEudPortalComponent passes.
                        content.ComponentLabel = EudPortalComponentType.Spacer.ToString();
                    }
                    content.ComponentDetailPageTitle = uxTextBoxComponentDetailPageTitle.Text.Trim();
                    content.Width = double.Parse(uxDropDownListComponentWidth.SelectedValue);
                    content.FaqsTopicsLabel = uxTextBoxHomePageFaqsTopicsLabel.Text.Trim();
                    content.CustomURL = uxTextBoxURL.Text;
                    content.WorkItemType = (WorkItemViewerQueryType)int.Parse(uxDropDownListWorkItemType.SelectedValue);
                    content.EnableKnowledgeFeedback = uxToggleButtonNavigatorItemFeedbackEnabled.On;
                    content.EnableKnowledgeUsefulness = uxToggleButtonNavigatorItemUsefulnessVisible.On;
                    content.KnowledgeFeedbackCommentsVisible = uxToggleButtonNavigatorItemFeedbackCommentsVisible.On;
                    content.IsNewComponent = true;

                    // The component's UniqueName is content.ID, "RadDock<guid>_HomePageComponent".
                    // Storing it in dock.Tag links the dock to this session entry on later
                    // requests.
                    component = CreateEudComponentFromControl(content);
                    CurrentEudPortalComponents.Add(component);

                    dock.Tag = component.UniqueName;
                }
            }

            // The skin name is set directly because CreateRadDock and CreateRadDockFromState
            // disable embedded skins.
            dock.Skin = "Office2007";
            if (content.ComponentType == EudPortalComponentType.Spacer)
            {
                dock.CssClass = "SpacerDock";
                // A full-width spacer (98.5) is narrowed to 98.3%; content_WidthChanged applies
                // the same rule when the width changes later.
                if (content.Width == 98.5)
                {
                    dock.Width = Unit.Percentage(98.3);
                }
            }

            dock.ContentContainer.Controls.Add(content);
        }

        /// <summary>
        /// Creates and populates an EudPortalComponent instance based on EudPortalComponentControl instance
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private EudPortalComponent CreateEudComponentFromControl(EudPortalComponentControl control)
        {
            // UniqueName starts as the control ID; Submit_OnClick overwrites it with the dock's
            // Tag.
            EudPortalComponent component = new EudPortalComponent();

            component.UniqueName = control.ID;
            component.Type = control.ComponentType;
            component.Title = control.ComponentLabel;
            component.DetailPageTitle = control.ComponentDetailPageTitle;

            // Only the settings of the component's own type are copied; Parameter_1 holds the FAQ
            // topics label, the custom URL, or the feedback flag depending on type. This mapping
            // mirrors the reverse one in LoadDockContent.
            if (control.ComponentType == EudPortalComponentType.Faqs)
            {
                component.Parameter_1 = control.FaqsTopicsLabel;
            }
            else if (control.ComponentType == EudPortalComponentType.URLViewer)
            {
                component.Parameter_1 = control.CustomURL;
            }
            else if (control.ComponentType == EudPortalComponentType.WorkItemViewer)
            {
                component.WorkItemQueryType = control.WorkItemType;
            }
            else if (control.ComponentType == EudPortalComponentType.KnowledgeSearch)
            {
                component.Parameter_1 = control.EnableKnowledgeFeedback.ToString();
                component.Parameter_2 = control.KnowledgeFeedbackCommentsVisible.ToString();
                component.Parameter_3 = control.EnableKnowledgeUsefulness.ToString();
            }

            return component;
        }

        /// <summary>
        /// Responds to WidthChanged event raised by component control.
        /// Sets width of RadDock parent of the raising component control to the width
        /// selected in component control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void content_WidthChanged(object sender, WidthChangedEventArgs e)
        {
            // Docks are matched by ID against the ParentDockID that LoadDockContent gave the
            // control.
            foreach (RadDock dock in RadDockLayout1.RegisteredDocks)
            {
                if (dock.ID == e.ParentDockID)
                {
                    // For example, a spacer set to 98.5 becomes 98.3% wide, while any other dock
                    // set to 49 becomes 49%.
                    if ((dock.CssClass == "SpacerDock") && (e.Width == 98.5))
                    {
                        dock.Width = Unit.Percentage(98.3);
                    }
                    else
                    {
                        dock.Width = Unit.Percentage(e.Width);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a RadDock instance with default configuration
        /// </summary>
        /// <returns></returns>
        private RadDock CreateRadDock()
        {
            RadDock dock = new RadDock();
            dock.EnableViewState = true;
            // A new GUID gives each dock a distinct unique name. The ID follows the
            // "RadDock{name}" pattern CreateRadDockFromState uses, so the dock keeps the same ID
            // when it is rebuilt from its saved state on later requests.
            dock.UniqueName = Guid.NewGuid().ToString();
            dock.ID = string.Format("RadDock{0}", dock.UniqueName);
            dock.DockMode = DockMode.PositionIndicatorWithDocking;
            dock.EnableEmbeddedSkins = false;
            // Close and expand/collapse are the dock's only commands; dock_Command reacts to
            // Close.
            dock.Commands.Add(new DockCloseCommand());
            dock.Commands.Add(new DockExpandCollapseCommand());
            dock.Command += new DockCommandEventHandler(dock_Command);

            return dock;
        }

        /// <summary>
        /// Responds to the RadDock's Command event. We use this to listen for
        /// the RadDock's Close command, so that we can move it from the dock zone
        /// to the holding area.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dock_Command(object sender, DockCommandEventArgs e)
        {
            // Only Close is handled. The script runs once after the client application loads and
            // removes its own handler. It undocks the dock, moves its element into the hidden
            // panel, and posts DockPositionChanged so the closed state is saved. The next
            // Page_Init then skips it.
            if (e.Command.Name == "Close")
            {
                // Move the RadDock to the holding area (a hidden UpdatePanel) and trigger a PostBack
                ScriptManager.RegisterStartupScript(RadDockHiddenUpdatePanel, this.GetType(), "RemoveDock",
                    String.Format("function _removeDock() {{" +
                                "Sys.Application.remove_load(_removeDock);" +
                                "$find('{0}').undock();" +
                                "$get('{1}').appendChild($get('{0}'));" +
                                "$find('{0}').doPostBack('DockPositionChanged');" +
                            "}};" +
                            "Sys.Application.add_load(_removeDock);",
                            ((RadDock)sender).ClientID,
                            RadDockHiddenUpdatePanel.ClientID),
                    true);
            }
        }

        /// <summary>
        /// Configures a RadDock to use a callback to get and save the DockState, using the RadDock.AutoPostBack and Command.AutoPostBack.
        /// Adds the appropriate triggers on the UpdatePanel to receive the events from the docks and call the callback method.
        /// </summary>
        /// <param name="dock"></param>
        private void CreateSaveStateTrigger(RadDock dock)
        {
            // Moves and commands post back so the server can capture the new dock state.
            dock.AutoPostBack = true;
            dock.CommandsAutoPostBack = true;

            // Both triggers make these postbacks asynchronous through the hidden update panel.
            // They are added each time a dock is created, so they exist on every request.
            AsyncPostBackTrigger trigger = new AsyncPostBackTrigger();
            trigger.ControlID = dock.ID;
            trigger.EventName = "DockPositionChanged";
            RadDockHiddenUpdatePanel.Triggers.Add(trigger);

            trigger = new AsyncPostBackTrigger();
            trigger.ControlID = dock.ID;
            trigger.EventName = "Command";
            RadDockHiddenUpdatePanel.Triggers.Add(trigger);
        }

        /// <summary>
        /// Creates a RadDock instance with configuration from the specified DockState
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private RadDock CreateRadDockFromState(DockState state)
        {
            // The ID derives from the state's unique name, matching the ID CreateRadDock gave the
            // dock originally. ApplyState restores the saved properties, and LoadDockContent then
            // reads dock.Tag, so the state must carry it.
            RadDock dock = new RadDock();
            dock.EnableViewState = true;
            dock.ID = string.Format("RadDock{0}", state.UniqueName);
            dock.ApplyState(state);
            dock.EnableEmbeddedSkins = false;
            dock.DockMode = DockMode.PositionIndicatorWithDocking;
            dock.Command += new DockCommandEventHandler(dock_Command);
            dock.Commands.Add(new DockCloseCommand());
            dock.Commands.Add(new DockExpandCollapseCommand());

            return dock;
        }

        /// <summary>
        /// Adds one component. A dock is created, placed in the hidden panel and docked into
        /// RadDockZone1 by client script. Its content is then built and the form is reset.
        /// </summary>
        protected void uxButtonAddComponent_OnClick(object sender, EventArgs e)
        {
            RadDock dock = CreateRadDock();
            dock.Title = uxDropDownListHomePageComponents.SelectedItem.Text;
            dock.Width = Unit.Percentage(double.Parse(uxDropDownListComponentWidth.SelectedValue));
            // The dock starts in the hidden panel. The client script then docks it into
            // RadDockZone1 and posts DockPositionChanged so its position is recorded.
            RadDockHiddenUpdatePanel.ContentTemplateContainer.Controls.Add(dock);

            ScriptManager.RegisterStartupScript(dock, this.GetType(), "AddDock",
            String.Format("function _addDock() {{" +
                            "Sys.Application.remove_load(_addDock);" +
                            "$find('{1}').dock($find('{0}'));" +
                            "$find('{0}').doPostBack('DockPositionChanged');" +
                        "}};" +
                        "Sys.Application.add_load(_addDock);",
                        dock.ClientID,
                        RadDockZone1.ClientID),
                true);

            CreateSaveStateTrigger(dock);
            LoadDockContent(dock, true);

            // States are captured immediately so the new dock is recreated by Page_Init on the
            // next request, even before its position postback arrives.
            CurrentDockStates = RadDockLayout1.GetRegisteredDocksState();

            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeTooltip", "CloseAddComponentToolTip()", false);

            uxTextBoxComponentTitle.Text = string.Empty;
            uxTextBoxComponentDetailPageTitle.Text = string.Empty;
            uxTextBoxURL.Text = string.Empty;
            uxTextBoxHomePageFaqsTopicsLabel.Text = string.Empty;

            // Revert the add component drop down to the default
            uxDropDownListComponentWidth.ClearSelection();
            // Items[1] is the "100%" entry, given the order in which BuildWidthList adds its
            // items. The other two resets select the first item, which assumes each list has at
            // least one.
            uxDropDownListComponentWidth.Items[1].Selected = true;
            uxDropDownListHomePageComponents.ClearSelection();
            uxDropDownListHomePageComponents.Items[0].Selected = true;
            uxDropDownListWorkItemType.ClearSelection();
            uxDropDownListWorkItemType.Items[0].Selected = true;

            // Tells the next successful Submit_OnClick to copy the new layout into the users'
            // saved layout preferences.
            uxHiddenField_ReloadSettings.Value = "true";
        }

        /// <summary>
        /// Serializes each registered dock state with ToString and a trailing "|". Two docks A and
        /// B give "A|B|"; the empty piece after the last separator is skipped when deserializing.
        /// This also refreshes CurrentDockStates as a side effect.
        /// </summary>
        private string GetHomePageComponentLayoutFromState()
        {
            CurrentDockStates = RadDockLayout1.GetRegisteredDocksState();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < CurrentDockStates.Count; i++)
            {
                sb.Append(CurrentDockStates[i].ToString());
                sb.Append("|");
            }

            return sb.ToString();
        }

        private List<DockState> DeserializeHomePageComponentLayout(string serializedLayout)
        {
            // An empty layout string splits into one empty piece, which is skipped, so the result
            // is an empty list.
            string[] dockStates = serializedLayout.Split('|');
            List<DockState> states = new List<DockState>();

            for (int i = 0; i < dockStates.Length; i++)
            {
                // Blank pieces, such as the one after the trailing separator, are ignored.
                if (dockStates[i].Trim() != string.Empty)
                {
                    DockState state = DockState.Deserialize(dockStates[i]);
                    states.Add(state);
                }
            }

            return states;
        }

        /// <summary>
        /// Loads the fields with the EndUserDesktop data
        /// </summary>
        /// <param name="endUserDesktop"></param>
        private void LoadFieldValues(EndUserDesktop endUserDesktop)
        {
            txtHomePageTitle.Text = endUserDesktop.Features.HomePageTitle;
            txtHomePageContent.Text = endUserDesktop.Features.HomePageContent;

            // Now Load the Navigator
            uxEUDNavigatorNewStyle.EndUserDesktopID = _identifier;

            // The saved layout is selected only when the radio list has an item for its integer
            // value; otherwise the markup's selection stays.
            if (uxRadioButtonListNavigationLayout.Items.FindByValue(((int)endUserDesktop.Features.NavigationLayout).ToString()) != null)
            {
                uxRadioButtonListNavigationLayout.ClearSelection();
                uxRadioButtonListNavigationLayout.Items.FindByValue(((int)endUserDesktop.Features.NavigationLayout).ToString()).Selected = true;
            }

            uxToggleButtonEnableComponentReposition.On = endUserDesktop.Features.EnableHomePageComponentReposition;
            // Refreshes the session states from the saved layout, as Page_Init already did on this
            // request.
            CurrentDockStates = DeserializeHomePageComponentLayout(endUserDesktop.Features.HomePageComponentLayout);

            uxDropDownListThemeName.ClearSelection();
            // An unknown saved theme falls back to "Classic". If that is also missing, nothing
            // stays selected after ClearSelection.
            ListItem themeListItem = uxDropDownListThemeName.Items.FindByValue(endUserDesktop.Features.Theme);
            if (themeListItem != null)
            {
                themeListItem.Selected = true;
            }
            else
            {
                themeListItem = uxDropDownListThemeName.Items.FindByValue("Classic");
                if (themeListItem != null)
                {
                    themeListItem.Selected = true;
                }
            }
        }

        /// <summary>
        /// Entries are added according to feature flags. Change and purchase approval entries need
        /// both their module flag and Incident.Approvals.Enabled.
        /// </summary>
        private void LoadWorkItemTypes()
        {
            if (SysConfig.Incident.Approvals.Enabled)
            {
                uxDropDownListWorkItemType.Items.Add(new ListItem("Incidents Pending my Approval", 
                    Fenvolia.cSupport.Entities.WorkItemViewerQueryType.IncidentsPendingMyApproval.ToString()));
            }

            if (SysConfig.Global.UseProblemManagement)
            {
                uxDropDownListWorkItemType.Items.Add(new ListItem("Problems", 
                    Fenvolia.cSupport.Entities.WorkItemViewerQueryType.Problems.ToString()));
            }

            if (SysConfig.Global.UseChangeManagement)
            {
                uxDropDownListWorkItemType.Items.Add(new ListItem("Changes", 
                    Fenvolia.cSupport.Entities.WorkItemViewerQueryType.Changes.ToString()));

                if (SysConfig.Incident.Approvals.Enabled)
                {
                    uxDropDownListWorkItemType.Items.Add(new ListItem("Changes Pending my Approval", 
                        Fenvolia.cSupport.Entities.WorkItemViewerQueryType.ChangesPendingMyApproval.ToString()));
                }
            }

            if (SysConfig.Global.UsePurchasing)
            {
                uxDropDownListWorkItemType.Items.Add(new ListItem("Purchases", 
                    Fenvolia.cSupport.Entities.WorkItemViewerQueryType.Purchases.ToString()));

                if (SysConfig.Incident.Approvals.Enabled)
                {
                    uxDropDownListWorkItemType.Items.Add(new ListItem("Purchase Requests Pending my Approval",
                        Fenvolia.cSupport.Entities.WorkItemViewerQueryType.PurchaseRequestsPendingMyApproval.ToString()));
                }
            }
        }

        /// <summary>
        /// Selects the item with the given value. When no item matches, the current selection is
        /// left as it is.
        /// </summary>
        private void SetSelectedListItem(ListControl control, string itemValueToSelect)
        {
            ListItem item = control.Items.FindByValue(itemValueToSelect);

            if (item == null)
            {
                return;
            }

            control.ClearSelection();
            if (item != null)
            {
                item.Selected = true;
            }
        }

        private int GetQueryStringId()
        {
            // For example, ID=12 gives 12, while a missing ID, "0" or "abc" gives 0. A negative
            // number such as "-5" is returned as -5.
            string identifier = Request.QueryString["ID"];
            int i = 0;

            if (identifier != null && identifier != "0")
            {
                try
                {
                    i = int.Parse(identifier);
                }
                catch
                {
                }
            }

            return i;
        }

        /// <summary>
        /// Shows the element as inline or hides it by setting its display style.
        /// </summary>
        private void ToggleElementDisplay(HtmlControl control, bool show)
        {
            if (show)
            {
                control.Style.Add("display", "inline");
            }
            else
            {
                control.Style.Add("display", "none");
            }
        }

        /// <summary>
        /// Applies the settings for the master page to the end user desktop design page
        /// to view the page in the appearance it will have for the end user
        /// </summary>
        /// <param name="layout"></param>
        private void ApplyNavigationLayoutToPage(EudNavigationLayout layout)
        {
            // Left shows the side navigation and hides the top links. Any other layout value is
            // rendered as the top-navigation design.
            if (layout == EudNavigationLayout.Left)
            {
                navigation_left.Style[HtmlTextWriterStyle.Display] = "inline";
                uxDivTopLinks.Style[HtmlTextWriterStyle.Display] = "none";
                main.Attributes["class"] = "main";
                header.Attributes["class"] = "header headerLeft";
            }
            else
            {
                navigation_left.Style[HtmlTextWriterStyle.Display] = "none";
                uxDivTopLinks.Style[HtmlTextWriterStyle.Display] = "inline";
                main.Attributes["class"] = "main OneColumnWidthWithTopNavigation";
                header.Attributes["class"] = "header";
            }

            // The dock zone width also follows the layout, so the preview matches what end users
            // will see.
            this.ApplyNavigationLayoutStyleToZones(layout);
        }

        /// <summary>
        /// Reloads the theme list after the theme builder changes themes, keeping the chosen theme
        /// selected when it still exists.
        /// </summary>
        protected void uxButton_UpdateThemes_Click(object sender, EventArgs e)
        {
            // The name in uxHiddenField_SelectedThemeName is used when set; otherwise the
            // dropdown's current selection is kept.
            string selectedTheme = String.IsNullOrEmpty(uxHiddenField_SelectedThemeName.Value)
                ? uxDropDownListThemeName.SelectedValue
                : uxHiddenField_SelectedThemeName.Value;

            // The list is rebuilt from EudThemes so themes added or removed since the first fill
            // are reflected, with "TEMPLATE" shown as "Default" again.
            uxDropDownListThemeName.Items.Clear();
            foreach (ListItem item in _utilities.EudThemes())
            {
                if (item.Value == "TEMPLATE")
                {
                    item.Text = "Default";
                }

                uxDropDownListThemeName.Items.Add(item);
            }

            uxDropDownListThemeName.ClearSelection();

            if (uxDropDownListThemeName.Items.FindByValue(selectedTheme) != null)
            {
                uxDropDownListThemeName.Items.FindByValue(selectedTheme).Selected = true;
            }

            uxRadWindow_ThemeBuilder.NavigateUrl = string.Format("~/Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx?ID={1}&SelectedTheme={0}", selectedTheme, _identifier);

            // The window reopens only when uxHiddenField_CloseWindow holds "false". An empty value
            // or "true" keeps it closed, and any other text makes bool.Parse throw.
            uxRadWindow_ThemeBuilder.VisibleOnPageLoad = !String.IsNullOrEmpty(uxHiddenField_CloseWindow.Value) && !bool.Parse(uxHiddenField_CloseWindow.Value);

            // Both hidden fields are cleared so a later postback does not reuse these values.
            uxHiddenField_SelectedThemeName.Value = string.Empty;
            uxHiddenField_CloseWindow.Value = string.Empty;
        }
        #endregion Page Events
        /// <summary>
        /// Exposes the hosting page as LicensedPageBase and throws when the page is any other type.
        /// </summary>
        public LicensedPageBase PageBase
        {
            get
            {
                if (Page is LicensedPageBase)
                {
                    return (LicensedPageBase)Page;
                }
                throw new Exception("Page does not inherit from PageBase");
            }
        }
    }
}
