/*
 * Code-behind for a multi-step setup wizard. The steps cover the global address and mail settings,
 * support groups and representatives, a default service level agreement, a default category tree
 * and a default end-user desktop. Progress is kept in a shared WizardConfigurationData record:
 * Page_Load resumes at its saved step, WizardControl_ActiveStepChanged raises that step as the
 * user advances, the sidebar hides steps beyond it, and the Finish handler marks it completed.
 * WizardControl_NextButtonClick validates and saves the step being left, and cancels navigation
 * with a message in that step's feedback panel when a check fails. Groups and representatives are
 * edited through DetailsView controls whose data sources call the static methods near the end.
 * Most saves of global settings are followed by SysConfig.Refresh so later reads in the same
 * request see the new values.
 */
using System;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text.RegularExpressions;

using Fenvolia;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Data.Proxy;

using Fenvolia.cSupport.DomainObjects;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Category = Fenvolia.cSupport.Entities.Category;

namespace Fenvolia.cSupport.Web.UI.Configuration.Wizard
{
    /// <summary>
    /// Page base for the wizard; Page_Init, Page_Load and the step Activate handlers set up each
    /// step, and the Next, Finish and editing handlers persist what the user entered.
    /// </summary>
    public class WizardPage : LicensedPageBase
    {
        #region Inner Classes and Enums
        /// <summary>
        /// Recipient flags written into the SLA notify fields; the two values are distinct bits, so
        /// adding them gives 6 for "both recipients".
        /// </summary>
        private enum NotificationRecipients
        {
            None = 0,
            AssigneeViaEmail = 4,
            Customer = 2
        }

        /// <summary>
        /// Choices of the notification radio list; CreateDefaultServiceLevelAgreement parses the
        /// list's selected value into this enum by name or number.
        /// </summary>
        private enum NotificationOption
        {
            None = 0,
            SupportRepresentative,
            Customer,
            Both
        }
        #endregion

        #region Fields
        /// <summary>
        /// Shared helper used to switch the data-control adapters off and on around each request
        /// and to build the diagnosis table on Finish.
        /// </summary>
        private Utilities _utilities = new Utilities();

        /// <summary>
        /// Fetched once for each page instance, so each request reads the stored step index and
        /// completion flag fresh; the handlers below update and save this one object.
        /// </summary>
        private WizardConfigurationData _wizardConfigurationData = WizardConfigurationData.Fetch();
        #endregion

        #region Controls
        /// <summary>
        /// Protected fields for the controls declared in the page markup; ASP.NET binds each one to
        /// the control with the same ID.
        /// </summary>
        protected HtmlForm form1;
        protected ScriptManager uxScriptManager;
        protected System.Web.UI.WebControls.Wizard uxWizardControl;
        protected WizardStep uxWizardStep_Welcome;
        protected PlaceHolder uxPlaceHolder_FullLicenseFeatures;
        protected HtmlAnchor uxLink_UserGuide_WelcomeStep;
        protected HtmlAnchor uxLink_AdminGuide_WelcomeStep;
        protected WizardStep uxWizardStep_GlobalConfigurationOptions;
        protected AjaxControlToolkit.RoundedCornersExtender uxRoundedCornersExtenderGlobalConfigurationOptionsFeedback;
        protected Panel uxPanelGlobalConfigurationOptionsFeedback;
        protected Label uxLabelGlobalConfigurationOptionsFeedback;
        protected Label uxLabelApplicationUrl;
        protected TextBox uxTextBoxApplicationUrl;
        protected Label uxLabelEmailNotificationAddress;
        protected TextBox uxTextBoxEmailNotificationAddress;
        protected Label uxLabelUseLocalSMTPServer;
        protected RadioButtonList uxRadioButtonListUseLocalSMTPServer;
        protected Panel uxPanelOutboundSMTPServer;
        protected Label uxLabelOutboundSMTPServer;
        protected TextBox uxTextBoxOutboundSMTPServer;
        protected CheckBox uxCheckBoxShowWizard;
        protected WizardStep uxWizardStep_Groups;
        protected AjaxControlToolkit.RoundedCornersExtender uxRoundedCornersExtenderGroupFeedback;
        protected Panel uxPanelGroupFeedback;
        protected Label uxLabelGroupFeedback;
        protected Panel uxPanelGroups;
        protected LinkButton uxLinkButtonCreateGroup;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridViewGroups;
        protected Panel uxPanelGroupDetail;
        protected DetailsView uxDetailsViewGroup;
        protected ObjectDataSource uxObjectDataSourceGroups;
        protected ObjectDataSource uxObjectDataSourceGroupDetail;
        protected WizardStep uxWizardStep_SupportRepresentatives;
        protected AjaxControlToolkit.RoundedCornersExtender uxRoundedCornersExtenderSupportRepresentativeFeedBack;
        protected Panel uxPanelSupportRepresentativeFeedback;
        protected Label uxLabelSupportRepresentativeFeedback;
        protected Panel uxPanelSupportRepresentatives;
        protected LinkButton uxLinkButtonCreateSupportRepresentative;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridViewSupportRepresentatives;
        protected Panel uxPanelSupportRepresentativeDetail;
        protected DetailsView uxDetailsViewSupportRepresentative;
        protected ObjectDataSource uxObjectDataSourceSupportRepresentatives;
        protected ObjectDataSource uxObjectDataSourceSupportRepresentativeDetail;
        protected ObjectDataSource uxObjectDataSourceSupportRepresentativeGroups;
        protected WizardStep uxWizardStep_ServiceLevelAgreements;
        protected AjaxControlToolkit.RoundedCornersExtender uxRoundedCornersExtenderSLAFeedback;
        protected Panel uxPanelSLAFeedback;
        protected Label uxLabelSLAFeedback;
        protected Panel uxPanelSLADefaultSettings;
        protected Label uxLabelSLAName;
        protected TextBox uxTextBoxSLAName;
        protected Panel uxPanelNotificationOptions;
        protected Label uxLabelNotificationOptions;
        protected RadioButtonList uxRadioButtonListNotificationOptions;
        protected Panel uxPanelSLAHoursOfOperation;
        protected RadioButton uxRadioButtonSLAHoursOfOperation24by7;
        protected RadioButton uxRadioButtonSLAHoursOfOperationMthruF;
        protected DropDownList uxDropDownListAMHoursOfOpertion;
        protected DropDownList uxDropDownListPMHoursOfOpertion;
        protected Panel uxPanelSLAEscalationType;
        protected RadioButtonList uxRadioButtonListSLAEscalationType;
        protected WizardStep uxWizardStep_Categories;
        protected AjaxControlToolkit.RoundedCornersExtender uxRoundedCornersExtenderCategoriesFeedback;
        protected Panel uxPanelCategoriesFeedback;
        protected Label uxLabelCategoriesFeedback;
        protected CheckBox uxCheckBoxEnableCategories;
        protected Panel uxPanelDefaultCategories;
        protected Label uxLabelDefaultCategories;
        protected Label uxLabelInstallDefaultCategories;
        protected RadioButtonList uxRadioButtonListInstallDefaultCategories;
        protected Panel uxPanelDefaultCategoriesTreeView;
        protected TreeView uxTreeViewDefaultCategories;
        protected XmlDataSource uxXmlDataSourceDefaultCategories;
        protected WizardStep uxWizardStep_EndUserDesktops;
        protected AjaxControlToolkit.RoundedCornersExtender uxRoundedCornersExtenderEUDFeedback;
        protected Panel uxPanelEUDFeedback;
        protected Label uxLabelEUDFeedback;
        protected CheckBox uxCheckBoxEnableEndUserDesktop;
        protected Panel uxPanelDefaultEUD;
        protected Label uxLabelDefaultEUD;
        protected Label uxLabelInstallDefaultEUD;
        protected RadioButtonList uxRadioButtonListInstallDefaultEUD;
        protected Panel uxPanelDefaultEUDProperties;
        protected Label uxLabelEudUrl;
        protected TextBox uxTextBoxEudUrl;
        protected Label uxLabelDefaultCustomerRequestOwner;
        protected DropDownList uxDropDownListDefaultCustomerRequestOwner;
        protected WizardStep uxWizardStep_Finish;
        protected WizardStep uxWizardStep_Complete;
        protected HtmlAnchor uxLink_AdminGuide_Finish;
        protected HtmlAnchor uxLink_UserGuide_Finish;
        protected Panel uxPanelHelp;
        protected AjaxControlToolkit.DragPanelExtender uxDragPanelExtender;
        protected Panel uxPanelHelpTitle;
        protected Image uxImageHelp;
        protected Label uxLabelHelpTitle;
        protected Panel uxPanelHelpBody;
        protected MultiView uxMultiViewHelp;
        protected View uxView_Default;
        protected View uxView_uxWizardStep_Welcome;
        protected View uxView_uxWizardStep_GlobalConfigurationOptions;
        protected View uxView_uxWizardStep_Groups;
        protected View uxView_uxWizardStep_SupportRepresentatives;
        protected View uxView_uxWizardStep_ServiceLevelAgreements;
        protected View uxView_uxWizardStep_Categories;
        protected View uxView_uxWizardStep_EndUserDesktops;
        protected View uxView_uxWizardStep_Finish;
        protected View uxView_uxWizardStep_Complete;
        protected Panel uxPanelCancelHelp;
        protected Panel uxCancelHelpTitle;
        protected Image uxCancelHelpImage;
        protected Label uxLabelCancelHelpTitle;
        protected Panel uxPanelCancelHelpBody;
        protected HtmlAnchor uxLink_AdminGuide_CancelHelp;
        #endregion

        #region Constants
        /// <summary>
        /// Header text that FindField matches, case-insensitively, to locate the password column of
        /// the representative details view.
        /// </summary>
        private const string PasswordTemplateFieldHeaderTextConstant = "Password";
        /// <summary>
        /// Extra key that the insert and update handlers add to the bound values; it must match the
        /// password parameter name of the data source methods.
        /// </summary>
        private const string PasswordKeyConstant = "password";
        /// <summary>
        /// Extra key holding the chosen default group; it must match the defaultGroupIdentifier
        /// parameter of the insert and update methods.
        /// </summary>
        private const string DefaultGroupKeyConstant = "defaultGroupIdentifier";
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs before view state is loaded, so steps removed here are absent for the whole
        /// request, including sidebar binding and navigation indices.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {

            //  If the user only has Asset Management Licensing, remove Service Level Agreement,
            //  Default Categories, and End-User Desktops
            //  and hide the full licture features panel
            if( SysConfig.License.IsAssetManagementOnly )
            {
                // Steps are removed from the highest index down, because removing index 4 first
                // would shift the later steps and indices 5 and 6 would then refer to different
                // steps.
                this.uxWizardControl.WizardSteps.Remove(this.uxWizardControl.WizardSteps[6]);
                this.uxWizardControl.WizardSteps.Remove(this.uxWizardControl.WizardSteps[5]);
                this.uxWizardControl.WizardSteps.Remove(this.uxWizardControl.WizardSteps[4]);
                this.uxPlaceHolder_FullLicenseFeatures.Visible = false;
            }

        }


        
        /// <summary>
        /// Sets the starting step and the initial field values on the first request only; on
        /// postbacks the controls keep their posted and view-state values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //  If the configuration has been completed, start at the first step
                if (_wizardConfigurationData.Completed == true)
                {
                    // A completed wizard always reopens at step 0; otherwise the saved index,
                    // which WizardControl_ActiveStepChanged keeps at the furthest step reached,
                    // lets the user resume there.
                    this.uxWizardControl.ActiveStepIndex = 0;
                }
                else
                {
                    //  If the configuration has not been completed, start where the user left off
                    this.uxWizardControl.ActiveStepIndex = _wizardConfigurationData.CurrentStepIndex;
                }


                // Shows the signed-in representative's own stored flag; SetShowConfigurationWizard
                // writes the flag back when the box changes.
                this.uxCheckBoxShowWizard.Checked = CurrentRepProxyService.SupportRepresentative.ShowConfigurationWizard;
                // Fill the global, categories and end-user desktop steps from the current
                // configuration; SLA and desktop details are filled later, when those steps are
                // activated.
                SetValuesForGlobalConfigurationOptionsStep();
                SetValuesForCategoriesStep();
                SetValuesForEndUserDesktopStep();
                               
                
                //  If only the Asset Management license is purchased, direct the Admin
                //  and User guide links to the Asset Management Guides
                if( SysConfig.License.IsAssetManagementOnly)
                {
                    // The five help links are relative to the page, so the asset guides must sit
                    // in the Help folder one level up.
                    uxLink_AdminGuide_CancelHelp.HRef = "../Help/iSupportAssetAdminGuide.pdf";
                    uxLink_AdminGuide_WelcomeStep.HRef = "../Help/iSupportAssetAdminGuide.pdf";
                    uxLink_AdminGuide_Finish.HRef = "../Help/iSupportAssetAdminGuide.pdf";
                    uxLink_UserGuide_Finish.HRef = "../Help/iSupportAssetUserGuide.pdf";
                    uxLink_UserGuide_WelcomeStep.HRef = "../Help/iSupportAssetUserGuide.pdf";
                }


            }
        }

        /// <summary>
        /// Mirrors the global end-user desktop flag into the step's checkbox;
        /// CheckBoxEnableEndUserDesktop_CheckedChanged saves changes back.
        /// </summary>
        private void SetValuesForEndUserDesktopStep()
        {
            this.uxCheckBoxEnableEndUserDesktop.Checked = ((SysConfig.Global.EUDEnabled == true) ? true : false);
        }


        /// <summary>
        /// Sets the categories checkbox from the stored flag and decides whether the
        /// default-category installer is offered.
        /// </summary>
        private void SetValuesForCategoriesStep()
        {
            this.uxCheckBoxEnableCategories.Checked = ((SysConfig.Incident.Categories.Enabled == true) ? true : false);

            // The load span is built with false, and only the count is used here.
            CategoryCollection categoryCollection = Fenvolia.cSupport.Services.CategoryCollectionService.Get(new CategoryLoadSpan(false));
            // Any existing category hides the installer, so defaults are offered only to an empty
            // category table.
            if (categoryCollection.Count > 0)
            {
                uxPanelDefaultCategories.Visible = false;
            }
            else
            {
                uxPanelDefaultCategories.Visible = true;
            }

            // The installer can be visible but disabled: with no categories and categories turned
            // off, the panel shows yet cannot be used until the checkbox is ticked.
            uxPanelDefaultCategories.Enabled = SysConfig.Incident.Categories.Enabled;
        }

        /// <summary>
        /// Prefills the application address, reply-to address and SMTP choice, using stored values
        /// when present and values derived from this machine otherwise.
        /// </summary>
        private void SetValuesForGlobalConfigurationOptionsStep()
        {
            // An empty stored address means the global step has not been saved yet, so a default
            // is derived from the current request.
            if (SysConfig.Global.TechClientURL == string.Empty)
            {
                string applicationRootUrl = Request.Url.AbsoluteUri;
                // Everything from the wizard page's path marker onward is cut off, leaving the
                // part of the request address before it as the application root.
                applicationRootUrl = applicationRootUrl.Remove(applicationRootUrl.IndexOf(@"Configuration/Wizard.aspx"));
                // A localhost address is rewritten to the lower-cased machine name, so the stored
                // address names this machine rather than localhost.
                applicationRootUrl = applicationRootUrl.Replace(@"localhost", Environment.MachineName.ToLower());
                this.uxTextBoxApplicationUrl.Text = applicationRootUrl;
            }
            else
            {
                this.uxTextBoxApplicationUrl.Text = SysConfig.Global.TechClientURL;
            }

            // This uses the same empty-address test as above, so on a first run both defaults are
            // filled together and afterwards both come from storage.
            if (SysConfig.Global.TechClientURL == string.Empty)
            {
                // The default reply-to address is the lower-cased machine name at the
                // example.local domain.
                this.uxTextBoxEmailNotificationAddress.Text = string.Format("{0}@example.local", Environment.MachineName.ToLower());
            }
            else
            {
                this.uxTextBoxEmailNotificationAddress.Text = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
            }


            // An empty stored mail server selects the first option; a stored server selects the
            // second, enables its panel and shows the name.
            if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer == string.Empty)
            {
                this.uxRadioButtonListUseLocalSMTPServer.SelectedIndex = 0;
            }
            else
            {
                this.uxRadioButtonListUseLocalSMTPServer.SelectedIndex = 1;
                this.uxPanelOutboundSMTPServer.Enabled = true;
                this.uxTextBoxOutboundSMTPServer.Text = SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer;
            }
        }


        /// <summary>
        /// Pairs with Page_Unload: the adapters are off for the whole lifetime of this page and
        /// switched back on when it unloads.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // If you do not disable the datacontrol validation then the logic associated with them
            // will fire in scenarios they should not thus causing bugs.
            _utilities.DisableAdapters();
        }


        protected void Page_Unload(object sender, EventArgs e)
        {
            // If you do not disable the datacontrol validation then the logic associated with them
            // will fire in scenarios they should not thus causing bugs.
            _utilities.EnableAdapters();
        }
        #endregion


        #region Global WizardControl Event Handlers
        /// <summary>
        /// Casting through as ignores any sender that is not a CheckBox instead of throwing.
        /// </summary>
        protected void CheckBoxDisplayAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBoxDisplayAtStartup = sender as CheckBox;
            if (checkBoxDisplayAtStartup != null)
            {
                SetShowConfigurationWizard(checkBoxDisplayAtStartup.Checked);
            }
        }

        /// <summary>
        /// Builds a new entity carrying only the current representative's identifier, sets the flag
        /// and saves it; no other representative data is loaded first.
        /// </summary>
        private static void SetShowConfigurationWizard(bool value)
        {
            Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            supportRepresentative.ShowConfigurationWizard = value;
            SupportRepresentativeService.Save(supportRepresentative);
        }

        /// <summary>
        /// Leaves the wizard without saving the current step; values saved by earlier Next clicks
        /// or by the immediate-save checkboxes remain.
        /// </summary>
        protected void WizardControl_CancelButtonClick(object sender, EventArgs e)
        {
            //  Since the Support Rep is not redirected via PresentationProvider.aspx (through the Main Menu)
            //  as would normally happen when the Support Rep leave the Wizard page, perform some of the same actions that would normally occur
            //  on exit of the wizard page
            CurrentRepProxyService.ConfigurationWizardScreenExited = true;
            // Response.Redirect with one argument ends the response, so the exit flag above has to
            // be set before this call.
            Response.Redirect("~/Desktop/TabbedPages/TabbedDock.aspx");
        }


        /// <summary>
        /// Moves back exactly one step without running any validation or save for the step being
        /// left.
        /// </summary>
        protected void WizardControl_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            uxWizardControl.ActiveStepIndex = e.CurrentStepIndex - 1;
        }


        /// <summary>
        /// Validates and saves the step being left; setting e.Cancel keeps the wizard on that step,
        /// and each failing branch returns after setting it.
        /// </summary>
        protected void WizardControl_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // The step is taken from the wizard's current list, so its position is already
            // adjusted when Page_Init removed steps.
            WizardStep currentStep = (WizardStep)uxWizardControl.WizardSteps[e.CurrentStepIndex];


            // Steps are identified by control ID rather than by index, so these checks survive the
            // step removal in Page_Init.
            if (currentStep.ID == this.uxWizardStep_GlobalConfigurationOptions.ID)
            {
                // The validator fills the feedback panel itself; here only navigation is stopped.
                if (ValidateGlobalConfigurationOptions() == false)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // Saving happens only after every check passes; the feedback is then cleared
                    // so an old error does not stay on screen.
                    SaveGlobalConfigurationOptions();
                    uxLabelGlobalConfigurationOptionsFeedback.Text = string.Empty;
                    uxPanelGlobalConfigurationOptionsFeedback.Visible = false;
                }
            }

            // The group step only checks and saves nothing; groups are saved immediately through
            // the details view.
            if (currentStep.ID == this.uxWizardStep_Groups.ID)
            {
                // Counts the keys of the rows bound to the groups grid; zero rows blocks moving
                // on.
                if (this.uxGridViewGroups.DataKeys.Count < 1)
                {
                    string feedback = "You must have at least 1 group before you can continue";
                    UpdateFeedbackPanel(uxLabelGroupFeedback, uxPanelGroupFeedback, feedback);
                    e.Cancel = true;
                    return;
                }
            }

            // Blocks moving on when the administrator account is the only representative or one of
            // fewer than two.
            if (currentStep.ID == this.uxWizardStep_SupportRepresentatives.ID)
            {
                SupportRepresentativeCollection supportRepCollection = new SupportRepresentativeCollection();
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(true);

                // The empty collection created above is replaced by this result.
                supportRepCollection = SupportRepresentativeCollectionService.Get(loadSpan);
                // Example: one representative whose login is "administrator" blocks; two
                // representatives of any logins pass; an empty list also passes because the loop
                // has nothing to check.
                if (supportRepCollection.Count < 2)
                {
                    foreach (Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative in supportRepCollection)
                    {
                        // The login comparison is exact and case-sensitive.
                        if (supportRepresentative.Login == "administrator")
                        {
                            string feedback = "The System Administrator account is provided for initial login; for security reasons, you must create at least one support representative in addition to the System Administrator account.";
                            UpdateFeedbackPanel(uxLabelSupportRepresentativeFeedback, uxPanelSupportRepresentativeFeedback, feedback);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // This starts a second if-chain; the categories and end-user desktop checks below are
            // else-branches of it.
            if (currentStep.ID == this.uxWizardStep_ServiceLevelAgreements.ID)
            {
                // WizardStep_ServiceLevelAgreements_Activate hides these settings when an
                // agreement already exists, so a second default is not created.
                if (uxPanelSLADefaultSettings.Visible)
                {
                    if (ValidateServiceLevelAgreements() == false)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Exceptions from creating the agreement are not caught here or in the method.
                    CreateDefaultServiceLevelAgreement();
                }
            }
            else if (currentStep.ID == this.uxWizardStep_Categories.ID)
            {


                // Installs only when the installer is shown and "Yes" is chosen; InstallCategories
                // then hides the panel, so a later Next on this step does not install again.
                if (uxPanelDefaultCategories.Visible == true && uxRadioButtonListInstallDefaultCategories.SelectedValue == "Yes")
                {

                    //  Make sure that at least one category is will be created
                    bool cont = CategoriesChecked();

                    // CategoriesChecked looks only at top-level tree nodes.
                    if (cont)
                    {
                        InstallCategories();
                    }
                    else
                    {
                        e.Cancel = true;
                        UpdateFeedbackPanel(uxLabelCategoriesFeedback, uxPanelCategoriesFeedback, "Select at least one category set prior to installing the category hierarchy.");
                        return;
                    }
                }

            }
            else if (currentStep.ID == this.uxWizardStep_EndUserDesktops.ID)
            {
                // WizardStep_EndUserDesktops_Activate shows this panel only when no desktop
                // collection is returned, and InstallDefaultEUD hides it after a successful save.
                if (this.uxPanelDefaultEUD.Visible)
                {
                    // The value "Yes" must match the item value in the markup's radio list.
                    if (uxRadioButtonListInstallDefaultEUD.SelectedValue == "Yes")
                    {
                        if (ValidateDefaultEUD() == false)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // InstallDefaultEUD has already written its error to the feedback panel;
                        // here navigation is only stopped.
                        if (InstallDefaultEUD() == false)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and shows an HTML list of problems when the default agreement's name is
        /// blank; currently that is the only check.
        /// </summary>
        private bool ValidateServiceLevelAgreements()
        {
            bool result = true;

            StringBuilder message = new StringBuilder();
            StringBuilder ulItems = new StringBuilder();

            // Whitespace-only names count as blank because the text is trimmed before comparing.
            if (this.uxTextBoxSLAName.Text.Trim() == string.Empty)
            {
                ulItems.AppendFormat("<li>The {0} field cannot be blank.</li>", EmphasizeValue("Name"));
                result = false;
            }

            // The message is HTML: list items inside a ul, with each field name HTML-encoded by
            // EmphasizeValue.
            if (result == false)
            {
                if (ulItems.Length > 0)
                {
                    message.AppendLine(string.Format("<ul>{0}</ul>", ulItems.ToString()));
                }

                UpdateFeedbackPanel(uxLabelSLAFeedback, uxPanelSLAFeedback, message.ToString());
            }

            return result;
        }

        /// <summary>
        /// Builds the default agreement from fixed values and the notification choice, saves it
        /// through the SLA proxy, then makes it the change configuration's default agreement.
        /// </summary>
        private void CreateDefaultServiceLevelAgreement()
        {
            SLAData sla = new SLAData();

            // Trimmed to match what ValidateServiceLevelAgreements accepted.
            sla.Name = this.uxTextBoxSLAName.Text.Trim();

            // Marked as the default agreement.
            sla.IsDefault = true;

            sla.Type = SLAEscalationType.None;
            sla.DaysEnabled = 62;

            // Passes 800 and 1700 as the start and end values, written identically for every day
            // of the week.
            SetSLAStartAndEndTimes(sla, 8 * 100, 17 * 100);
            sla.ARRoutingType = SLAAutoReassignRoutingType.GroupBased;
            // Enum.Parse accepts either the member name or its number, so a selected value of
            // "Both" or "3" both give Both; an empty or unknown value throws ArgumentException.
            NotificationOption notificationOption = (NotificationOption)Enum.Parse(typeof(NotificationOption), this.uxRadioButtonListNotificationOptions.SelectedValue);
            // Each option assigns the recipient flags per event; unset fields keep whatever
            // SLAData gives by default, and None or any other value assigns nothing.
            switch (notificationOption)
            {
                case NotificationOption.SupportRepresentative:
                    sla.NotifyOnRepCreate = 0;
                    sla.NotifyOnCustCreate = (byte)NotificationRecipients.AssigneeViaEmail;
                    sla.NotifyOnEmailReceive = (byte)NotificationRecipients.AssigneeViaEmail;
                    sla.NotifyOnReopen = (byte)NotificationRecipients.AssigneeViaEmail;
                    sla.NotifyOnRoute = (byte)NotificationRecipients.AssigneeViaEmail;
                    sla.NotifyOnCustWorkHistorySave = 0;
                    sla.NotifyOnClose = 0;
                    break;
                case NotificationOption.Customer:
                    sla.NotifyOnRepCreate = (byte)NotificationRecipients.Customer;
                    sla.NotifyOnCustCreate = 0;
                    sla.NotifyOnEmailReceive = (byte)NotificationRecipients.Customer;
                    sla.NotifyOnReopen = (byte)NotificationRecipients.Customer;
                    sla.NotifyOnRoute = 0;
                    sla.NotifyOnCustWorkHistorySave = 0;
                    sla.NotifyOnClose = (byte)NotificationRecipients.Customer;
                    break;
                case NotificationOption.Both:
                    sla.NotifyOnRepCreate = (byte)NotificationRecipients.Customer;
                    sla.NotifyOnCustCreate = (byte)NotificationRecipients.AssigneeViaEmail;
                    // Both recipients are combined by adding the flags: 4 + 2 = 6.
                    sla.NotifyOnEmailReceive = (byte)NotificationRecipients.AssigneeViaEmail + (byte)NotificationRecipients.Customer;
                    sla.NotifyOnReopen = (byte)NotificationRecipients.AssigneeViaEmail + (byte)NotificationRecipients.Customer;
                    sla.NotifyOnRoute = (byte)NotificationRecipients.AssigneeViaEmail;
                    sla.NotifyOnCustWorkHistorySave = 0;
                    sla.NotifyOnClose = (byte)NotificationRecipients.Customer;
                    break;
                case NotificationOption.None:
                default:
                    break;
            }

            switch (sla.Type)
            {
                case SLAEscalationType.AutomaticReassignment:
                    sla.AR1ExceedSLAThreshold = 48 * 60;
                    sla.NotifyOnAR1ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;

                    sla.AR2ExceedSLAThreshold = 6 * 60;
                    sla.NotifyOnAR2ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;

                    sla.AR3ExceedSLAThreshold = 6 * 60;
                    sla.NotifyOnAR3ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;

                    sla.AR4ExceedSLAThreshold = 2 * 60;
                    sla.NotifyOnAR4ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;
                    break;
                case SLAEscalationType.IncrementPriority:
                    sla.IP1ExceedSLAThreshold = 48 * 60;
                    sla.NotifyOnIP1ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;

                    sla.IP2ExceedSLAThreshold = 24 * 60;
                    sla.NotifyOnIP2ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;

                    sla.IP3ExceedSLAThreshold = 12 * 60;
                    sla.NotifyOnIP3ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;

                    sla.IP4ExceedSLAThreshold = 4 * 60;
                    sla.NotifyOnIP4ExceedSLA = (byte)NotificationRecipients.AssigneeViaEmail;

                    sla.MaxIP4Timestamps = 2;
                    break;
                case SLAEscalationType.None:
                case SLAEscalationType.SLAIncidentClosure:
                default:
                    break;
            }

            // The proxy is disposed in the finally block whether or not saving succeeds;
            // exceptions still reach the caller.
            SLAProxyService slaProxyService = new SLAProxyService();

            try
            {
                // The identifier returned by the save is needed to point the change configuration
                // at the new agreement.
                int savedSlaIdentifier = slaProxyService.SaveSLA(sla);
                // The change configuration built with identifier 1 gets the new agreement as its
                // default, and is saved separately after the agreement.
                ChangeConfiguration changeConfiguration = new ChangeConfiguration(1);
                changeConfiguration.DefaultSla = new ServiceLevelAgreement(savedSlaIdentifier);
                ChangeConfigurationService.Save(changeConfiguration);
                // Refreshes the cached configuration so later reads see the new default agreement.
                SysConfig.Refresh();
            }
            finally
            {
                if (slaProxyService != null)
                {
                    slaProxyService.Dispose();
                }
            }

        }

        /// <summary>
        /// Writes the same start and end values to all seven days; which days apply is not decided
        /// here.
        /// </summary>
        private void SetSLAStartAndEndTimes(SLAData sla, int startTime, int endTime)
        {
            sla.SunStartTime = startTime;
            sla.SunEndTime = endTime;

            sla.MonStartTime = startTime;
            sla.MonEndTime = endTime;

            sla.TueStartTime = startTime;
            sla.TueEndTime = endTime;

            sla.WedStartTime = startTime;
            sla.WedEndTime = endTime;

            sla.ThuStartTime = startTime;
            sla.ThuEndTime = endTime;

            sla.FriStartTime = startTime;
            sla.FriEndTime = endTime;

            sla.SatStartTime = startTime;
            sla.SatEndTime = endTime;
        }

        /// <summary>
        /// Saves only the global settings whose text box differs from the stored value, with a
        /// single save and refresh when anything changed.
        /// </summary>
        private void SaveGlobalConfigurationOptions()
        {
            GlobalConfigData globalConfigData = new GlobalConfigData();

            bool saveConfiguration = false;

            // The comparison is case-sensitive and uses the untrimmed text, so "host " against a
            // stored "host" counts as changed and the trimmed value is written again.
            if( string.Compare(this.uxTextBoxApplicationUrl.Text, SysConfig.Global.TechClientURL,false,System.Globalization.CultureInfo.InvariantCulture) != 0)
            {
                // Only fields found to differ get a value assigned on the new GlobalConfigData.
                globalConfigData.TechURL.Value = this.uxTextBoxApplicationUrl.Text.Trim();
                saveConfiguration = true;
            }

            if( string.Compare(this.uxTextBoxEmailNotificationAddress.Text, SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress, false, System.Globalization.CultureInfo.InvariantCulture) != 0)
            {
                globalConfigData.EmailReplyTo.Value = this.uxTextBoxEmailNotificationAddress.Text.Trim();
                saveConfiguration = true;
            }

            if( string.Compare(this.uxTextBoxOutboundSMTPServer.Text, SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer, false, System.Globalization.CultureInfo.InvariantCulture) != 0)
            {
                globalConfigData.OutboundMailServer.Value = this.uxTextBoxOutboundSMTPServer.Text.Trim();
                saveConfiguration = true;
            }

            // Nothing is saved or refreshed when all three values equal the stored ones.
            if (saveConfiguration)
            {
                globalConfigData.Save();
                SysConfig.Refresh();
            }
        }

        /// <summary>
        /// Creates a category tree for every checked top-level node, then refreshes the
        /// configuration once after all saves.
        /// </summary>
        private void CreateCategories(TreeView uxTreeViewDefaultCategories)
        {
            TreeNodeCollection nodeCollection = uxTreeViewDefaultCategories.Nodes;

            foreach (TreeNode node in nodeCollection)
            {
                // Only the top-level checkbox decides; a checked root's whole subtree is created
                // whatever the children's own checkboxes say.
                if (node.Checked == true)
                {
                    CreateChildCategories((Category)null, node);
                }
            }

            // One refresh after the loop rather than one per category.
            SysConfig.Refresh();
        }

        /// <summary>
        /// Depth-first: the category is saved before its children, so each child can reference a
        /// parent that already exists. Example: root A with children B and C saves A, then B and C
        /// with A as parent.
        /// </summary>
        private void CreateChildCategories(Category parentCategory, TreeNode treeNode)
        {
            Category category = new Category();

            category.Guid = Guid.NewGuid();
            category.Entry = treeNode.Text;

            if (parentCategory != null)
            {
                category.Parent = parentCategory;
            }

            // A fresh Guid is assigned to each category before saving.
            CategoryService.Save(category);

            // Recurses without a depth limit, following the tree as bound from the XML source.
            foreach (TreeNode childTreeNode in treeNode.ChildNodes)
            {
                CreateChildCategories(category, childTreeNode);
            }
        }
        

        /// <summary>
        /// Checks the global step's fields, collects every failure into one HTML list and shows it;
        /// returns true only when all checks pass.
        /// </summary>
        private bool ValidateGlobalConfigurationOptions()
        {
            bool result = true;

            StringBuilder message = new StringBuilder();
            StringBuilder ulItems = new StringBuilder();

            if (this.uxTextBoxApplicationUrl.Text.Trim() == string.Empty)
            {
                // The field's own label text is used in the message, HTML-encoded.
                ulItems.AppendFormat("<li>{0} cannot be an empty string.</li>",EmphasizeValue(this.uxLabelApplicationUrl.Text));
                result = false;
            }

            if( this.uxTextBoxEmailNotificationAddress.Text.Trim() == string.Empty)
            {
                ulItems.AppendFormat("<li>{0} cannot be an empty string.</li>", EmphasizeValue(this.uxLabelEmailNotificationAddress.Text));
                result = false;
            }
            else
            {
                Regex regEx = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");

                if( !regEx.IsMatch(this.uxTextBoxEmailNotificationAddress.Text.Trim()) )
                {
                    ulItems.AppendFormat("<li>Invalid entry in the {0} field.</li>", EmphasizeValue(@"Email Notification Reply-to Address"));
                    result = false;
                }
            }


            // The value "0" requires a server name; with "1" the change handler has already
            // cleared and disabled the server box.
            if( this.uxRadioButtonListUseLocalSMTPServer.SelectedValue == "0" && this.uxTextBoxOutboundSMTPServer.Text.Trim() == string.Empty )
            {
                ulItems.AppendFormat("<li>The {0} field cannot be blank.</li>", EmphasizeValue("Outbound Mail (SMTP) Server"));
                result = false;
            }


            // Unlike the step handlers, these checks do not stop at the first failure, so all
            // problems appear together.
            if (result == false)
            {
                if (ulItems.Length > 0)
                {
                    message.AppendLine(string.Format("<ul>{0}</ul>", ulItems.ToString()));
                }

                UpdateFeedbackPanel(uxLabelGlobalConfigurationOptionsFeedback, uxPanelGlobalConfigurationOptionsFeedback, message.ToString());
            }

            return result;
        }


        /// <summary>
        /// Records completion, marks the wizard exited for the current representative, then saves a
        /// diagnosis report.
        /// </summary>
        protected void WizardControl_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {


            //  Record that the Wizard has been completed
            


            _wizardConfigurationData.Completed = true;
            // Saved before the report is generated, so completion is stored even if report
            // generation throws.
            _wizardConfigurationData.Save();
            


            //  Since the Support Rep is not redirected via PresentationProvider.aspx (through the Main Menu)
            //  as would normally happen when the Support Rep leave the Wizard page, perform some of the same actions that would normally occur
            //  on exit of the wizard page
            CurrentRepProxyService.ConfigurationWizardScreenExited = true;

            //----------------------------
            //  Generate a diagnosis report


            using (DiagnosisReportsProxyService diagnosisReportsProxyService = new DiagnosisReportsProxyService())
            {

                // The creation time is read once and reused in the comment text, so both show the
                // same moment.
                DiagnosisReportsData diagnosisReportData = new DiagnosisReportsData();
                diagnosisReportData.DateCreated = System.DateTime.Now;
                diagnosisReportData.Title = "Wizard Generated";
                diagnosisReportData.Comments = string.Format("This report was generated via the iSupport Configuration Wizard on {0}.", diagnosisReportData.DateCreated);
                diagnosisReportData.CreatedBy = CurrentRepProxyService.SupportRepresentative.Identifier;
                // The helper builds the table from this page and the open proxy, so it runs inside
                // the using block before the proxy is disposed.
                diagnosisReportData.DiagnosisTable = _utilities.GenerateDiagnosisTable(diagnosisReportsProxyService, this);
                // The using block disposes the proxy after saving, including when the save throws.
                diagnosisReportsProxyService.SaveDiagnosisReport(diagnosisReportData);

            }


        }

        #endregion


        #region Support Representative: WizardControl Event Handlers
        /// <summary>
        /// Selecting a grid row shows the detail panel; the details view then binds to the selected
        /// key.
        /// </summary>
        protected void GridViewSupportRepresentatives_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.uxPanelSupportRepresentativeDetail.Visible = true;
        }



        /// <summary>
        /// Validates the new representative's fields in order, stopping at the first failure with a
        /// message; on success it adds the password and default group keys the insert method
        /// expects.
        /// </summary>
        protected void DetailsViewSupportRepresentative_ItemInserting(object sender, DetailsViewInsertEventArgs e)
        {
            #region Validate Support Representative Insert

            //  First name
            string firstName = (string)e.Values["FirstName"];
            // A missing value and a whitespace-only value are both rejected.
            if (firstName == null || firstName.Trim() == string.Empty)
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "First Name required.");
                e.Cancel = true;
                return;
            }

            //  Last name
            string lastName = (string)e.Values["LastName"];
            if (lastName == null || lastName.Trim() == string.Empty)
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "Last Name required.");
                e.Cancel = true;
                return;
            }

            //  Email address
            string emailAddress = (string)e.Values["EmailAddress"];
            if (emailAddress == null || emailAddress.Trim() == string.Empty)
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "Email Address required.");
                e.Cancel = true;
                return;
            }

            //  Validate email address
            Regex regEx = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            // The same unanchored pattern as the global step; the rejected address is HTML-encoded
            // before it is shown.
            if (!regEx.IsMatch(emailAddress.Trim()))
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, string.Format("Email Address of {0} is invalid.", HttpUtility.HtmlEncode(emailAddress)));
                e.Cancel = true;
                return;
            }

            //  Login name
            string loginName = (string)e.Values["Login"];
            if (loginName == null || loginName.Trim() == string.Empty)
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "Login required.");
                e.Cancel = true;
                return;
            }

            // Both password boxes live in the details view's insert template and are found by ID
            // inside it.
            TextBox uxTextBoxPasswordInsert = (TextBox)((DetailsView)sender).FindControl("uxTextBoxPasswordInsert");
            TextBox uxTextBoxPasswordInsertCheck = (TextBox)((DetailsView)sender).FindControl("uxTextBoxPasswordInsertCheck");

            // Mismatch is tested first, so "abc" against an empty check box reports a mismatch
            // rather than a short password.
            if (string.Compare(uxTextBoxPasswordInsert.Text, uxTextBoxPasswordInsertCheck.Text, false) != 0)
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "Password check failed.  Make sure the passwords match.");
                e.Cancel = true;
                return;
            }
            else if (uxTextBoxPasswordInsert.Text == string.Empty)
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "Password required.");
                e.Cancel = true;
                return;
            }
            else if (uxTextBoxPasswordInsert.Text.Length < 5)
            {
                // Example: a four-character password is rejected with a message giving the length
                // 4; five characters pass.
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, string.Format("The password must be at least five characters in length. The current length is {0}.", uxTextBoxPasswordInsert.Text.Length));
                e.Cancel = true;
                return;
            }
            else
            {
                // The password is added to the insert values only after all checks pass.
                e.Values.Add(PasswordKeyConstant, uxTextBoxPasswordInsert.Text);
            }

            //  Coordinate default group with password.
            DropDownList uxDropDownListInsertDefaultGroup = ((DropDownList)((DetailsView)sender).FindControl("uxDropDownListInsertDefaultGroup"));
            // The selected value becomes the defaultGroupIdentifier argument; the data source
            // converts it to int for InsertSupportRepresentative.
            e.Values.Add(DefaultGroupKeyConstant, uxDropDownListInsertDefaultGroup.SelectedValue);
            #endregion
        }


        /// <summary>
        /// Reports the insert result and rebinds the grid in every case, so the list shows the
        /// current data.
        /// </summary>
        protected void DetailsViewSupportRepresentative_ItemInserted(object sender, DetailsViewInsertedEventArgs e)
        {
            if (e.Exception != null)
            {
                // Marking the exception handled keeps it from propagating and showing an error
                // page.
                e.ExceptionHandled = true;

                // Only an inner exception of exactly DuplicateEntryException gets the
                // duplicate-login message; subclasses fall to the general message.
                if ((e.Exception.InnerException != null) && (e.Exception.InnerException.GetType() == typeof(DuplicateEntryException)))
                {
                    UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, string.Format("A support representative with the login name \"{0}\" already exists.", EmphasizeValue(e.Values["Login"])));
                }
                else
                {
                    UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, GetExceptionMessageForFeedbackLabel(e.Exception));
                }
            }
            else
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, string.Format("{0} {1} added.", EmphasizeValue(e.Values["FirstName"]), EmphasizeValue(e.Values["LastName"])));
            }

            this.uxGridViewSupportRepresentatives.DataBind();
        }


        /// <summary>
        /// Adds the password key only when a new password is entered and confirmed, then adds the
        /// old and new default group keys.
        /// </summary>
        protected void DetailsViewSupportRepresentative_ItemUpdating(object sender, DetailsViewUpdateEventArgs e)
        {
            #region Validate Update

            //  Validate the passwords if they provided a new one
            TextBox uxTextBoxPasswordEdit = ((TextBox)((DetailsView)sender).FindControl("uxTextBoxPasswordEdit"));
            TextBox uxTextBoxPasswordEditCheck = ((TextBox)((DetailsView)sender).FindControl("uxTextBoxPasswordEditCheck"));

            // The boxes may be absent in the current template, and then password handling is
            // skipped.
            if (uxTextBoxPasswordEdit != null && uxTextBoxPasswordEditCheck != null)
            {
                // A mismatch cancels the update; matching empty boxes mean keep the current
                // password.
                if (string.Compare(uxTextBoxPasswordEdit.Text, uxTextBoxPasswordEditCheck.Text, false) != 0)
                {
                    UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "Password check failed. Make sure the passwords match.");

                    e.Cancel = true;
                    return;
                }
                else if (uxTextBoxPasswordEdit.Text != string.Empty)
                {
                    // With the password key present the data source calls the seven-argument
                    // UpdateSupportRepresentative; without it the six-argument overload, which
                    // leaves the password unset.
                    e.NewValues.Add(PasswordKeyConstant, uxTextBoxPasswordEdit.Text);
                }
            }

            //  Coordinate default group with password.
            TextBox uxTextBoxEditDefaultGroupOriginalValue = ((TextBox)((DetailsView)sender).FindControl("uxTextBoxEditDefaultGroupOriginalValue"));
            // Adding the key to both OldValues and NewValues gives the data source the group
            // before and after the edit. As with insert, Add throws if a bound field already uses
            // this key. Mono hands the old values as the read-only Values of the DetailsView's own key of
            // them, which the data source gets too, so they are made writable, as .NET hands them.
            typeof(System.Collections.Specialized.OrderedDictionary).GetField("_readOnly", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(e.OldValues, false);
            e.OldValues.Add(DefaultGroupKeyConstant, uxTextBoxEditDefaultGroupOriginalValue.Text);

            DropDownList uxDropDownListEditDefaultGroup = ((DropDownList)((DetailsView)sender).FindControl("uxDropDownListEditDefaultGroup"));
            // The new default group comes from the edit template's dropdown.
            e.NewValues.Add(DefaultGroupKeyConstant, uxDropDownListEditDefaultGroup.SelectedValue);

            #endregion
        }

        /// <summary>
        /// Same pattern as the insert result: errors are handled and shown, success is reported,
        /// and the grid is always rebound.
        /// </summary>
        protected void DetailsViewSupportRepresentative_ItemUpdated(object sender, DetailsViewUpdatedEventArgs e)
        {
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;

                if ((e.Exception.InnerException != null) && (e.Exception.InnerException.GetType() == typeof(DuplicateEntryException)))
                {
                    UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, string.Format("A support representative with the login name \"{0}\" already exists.", EmphasizeValue(e.NewValues["Login"])));
                }
                else
                {
                    UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, GetExceptionMessageForFeedbackLabel(e.Exception));
                }
            }
            else
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, "Update complete.");
            }

            this.uxGridViewSupportRepresentatives.DataBind();
        }

        /// <summary>
        /// Reports the delete result, rebinds the grid, and hides the detail panel when no row is
        /// left selected.
        /// </summary>
        protected void DetailsViewSupportRepresentative_ItemDeleted(object sender, DetailsViewDeletedEventArgs e)
        {
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, GetExceptionMessageForFeedbackLabel(e.Exception));
            }
            else
            {
                UpdateFeedbackPanel(this.uxLabelSupportRepresentativeFeedback, this.uxPanelSupportRepresentativeFeedback, string.Format("{0} {1} deleted.", EmphasizeValue(e.Values["FirstName"]), EmphasizeValue(e.Values["LastName"])));
            }

            this.uxGridViewSupportRepresentatives.DataBind();

            // After a delete the selection may no longer exist; the details view's parent is
            // hidden so an empty detail area does not show.
            if (this.uxGridViewSupportRepresentatives.SelectedDataKey == null)
            {
                this.uxDetailsViewSupportRepresentative.Parent.Visible = false;
            }
        }

        /// <summary>
        /// When the details view changes mode with no selected record, such as cancelling an
        /// insert, its container is hidden.
        /// </summary>
        protected void DetailsViewSupportRepresentative_ModeChanged(object sender, EventArgs e)
        {
            DetailsView detailsView = sender as DetailsView;
            if (detailsView != null)
            {
                if (detailsView.SelectedValue == null)
                {
                    detailsView.Parent.Visible = false;
                }
            }
        }

        /// <summary>
        /// The password column shows only in Edit and Insert modes, so read-only view never
        /// displays a password field.
        /// </summary>
        protected void DetailsViewSupportRepresentative_PreRender(object sender, EventArgs e)
        {
            DetailsView detailsView = sender as DetailsView;
            if (detailsView != null)
            {
                bool visible = false;

                switch (detailsView.CurrentMode)
                {
                    case DetailsViewMode.Edit:
                    case DetailsViewMode.Insert:
                        visible = true;
                        break;
                    default:
                        break;
                }

                // FindField returns null when no column has the header, and then nothing changes.
                DataControlField passwordField = this.FindField(detailsView.Fields, PasswordTemplateFieldHeaderTextConstant);
                if (passwordField != null)
                {
                    passwordField.Visible = visible;
                }
            }
        }
        #endregion


        #region Global WizardControl Event Handlers
        /// <summary>
        /// Formats each sidebar entry: a completed wizard enables all of them; otherwise entries
        /// past the furthest step reached show as plain labels.
        /// </summary>
        protected void SideBarList_OnItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer and separator items have none of these controls and are skipped.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                LinkButton sideBarButton = (LinkButton)e.Item.FindControl("SideBarButton");
                Label sideBarLabel = (Label)e.Item.FindControl("SideBarButtonDisabled");
                Image completedImage = (Image)e.Item.FindControl("CompletedImage");
                Image notCompletedImage = (Image)e.Item.FindControl("NotCompletedImage");

                if (sideBarButton != null)
                {
                    // Once completed, every step is reachable from the sidebar.
                    if (_wizardConfigurationData.Completed == true)
                    {
                        EnableStep(sideBarButton, sideBarLabel, completedImage, notCompletedImage);
                    }
                    else
                    {
                        // Example: with a saved index of 3, items 0 to 3 are clickable links with
                        // the completed image and items 4 onward show disabled titles.
                        if (e.Item.ItemIndex > _wizardConfigurationData.CurrentStepIndex)
                        {
                            sideBarButton.Visible = false;
                            // The data item is the wizard step itself, so the disabled label shows
                            // the step's title.
                            sideBarLabel.Text = ((WizardStepBase)e.Item.DataItem).Title;
                            sideBarLabel.Visible = true;
                            completedImage.Visible = false;
                            notCompletedImage.Visible = true;
                        }
                        else
                        {
                            EnableStep(sideBarButton, sideBarLabel, completedImage, notCompletedImage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the clickable link with the completed image, and hides the disabled label and the
        /// not-completed image.
        /// </summary>
        private void EnableStep(LinkButton linkButton, Label label, Image completedImage, Image notCompletedImage)
        {
            linkButton.Visible = true;
            label.Visible = false;
            completedImage.Visible = true;
            notCompletedImage.Visible = false;
        }

        /// <summary>
        /// The link's CommandArgument holds the ID of a details view inside the wizard; that view
        /// is switched to insert mode and its container shown.
        /// </summary>
        protected void LinkButtonCreate_Click(object sender, EventArgs e)
        {

            LinkButton linkButton = sender as LinkButton;
            if (linkButton != null)
            {
                // FindControl searches the wizard's naming container; an ID that is not found, or
                // that names something other than a DetailsView, does nothing.
                Control control = uxWizardControl.FindControl(linkButton.CommandArgument);
                DetailsView detailsView = control as DetailsView;
                if (detailsView != null)
                {
                    // SelectGroup and SelectSupportRepresentative return a blank entity for
                    // identifier 0, so the insert view has a row to build its fields from.
                    detailsView.ChangeMode(DetailsViewMode.Insert);
                    detailsView.Parent.Visible = true;
                }
            }
        }


        /// <summary>
        /// After the default tree binds, every top-level node is checked, so all category sets are
        /// selected unless the user clears them.
        /// </summary>
        protected void TreeViewDefaultCategories_DataBound(object sender, EventArgs e)
        {
            TreeNodeCollection nodeCollection = this.uxTreeViewDefaultCategories.Nodes;

            foreach (TreeNode node in nodeCollection)
            {
                node.Checked = true;
            }
        }


        /// <summary>
        /// Creates the checked categories, then hides the installer so it is not offered again
        /// during this visit.
        /// </summary>
        private void InstallCategories()
        {
            this.CreateCategories(this.uxTreeViewDefaultCategories);
            this.uxPanelDefaultCategories.Visible = false;
        }

        /// <summary>
        /// Returns true as soon as one top-level node is checked; child nodes are not examined.
        /// </summary>
        private bool CategoriesChecked()
        {
            TreeNodeCollection nodeCollection = uxTreeViewDefaultCategories.Nodes;
            foreach (TreeNode node in nodeCollection)
            {
                if (node.Checked == true)
                {
                    return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Builds a default end-user desktop from the step's fields and fixed values, saves it with
        /// the desktop URL, and returns false with feedback when a save fails.
        /// </summary>
        private bool InstallDefaultEUD()
        {
            GlobalConfigData globalConfigData = new GlobalConfigData();

            EndUserDesktop defaultEUD = new EndUserDesktop();
            
            //  Features --------------------------------------------------------------
            defaultEUD.Features.URL = uxTextBoxEudUrl.Text;
            // The address is also queued on GlobalConfigData, which is saved only after the
            // desktop save succeeds.
            globalConfigData.EndUserURL.Value = defaultEUD.Features.URL;

            //  Incidents -------------------------------------------------------------
            defaultEUD.Incident.DefaultOwner = System.Convert.ToInt32(this.uxDropDownListDefaultCustomerRequestOwner.SelectedValue);

            // Assumes at least one open incident status exists; the first one returned becomes the
            // default.
            IncidentStatusCollection incidentStatuses = IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(), IncidentStatusTypes.Open);
            int incidentStatusIdentifier = incidentStatuses[0].Identifier;
            defaultEUD.Incident.DefaultIncidentStatus = incidentStatusIdentifier;

            // The default mapping and the change defaults are copied from the cached
            // configuration, so they must already exist there.
            defaultEUD.Incident.DefaultIncidentMappingID = SysConfig.Incident.Features.DefaultMapping.Identifier;

            defaultEUD.Change.DefaultStatusId = SysConfig.Change.DefaultStatus.Identifier;
            defaultEUD.Change.DefaultMappingId = SysConfig.Change.DefaultMapping.Identifier;
            defaultEUD.Change.DefaultChangeTypeId = SysConfig.Change.DefaultChangeType.Identifier;

            //  Home page message
            defaultEUD.Features.HomePageTitle = @"Customer Support";
            defaultEUD.Features.HomePageContent = @"Use the links on the left to submit and view incidents.";
            
            defaultEUD.Incident.SubmitMessage = @"Your incident has been submitted.";


            // The default group is loaded so the desktop's owner group can be taken from the
            // chosen owner.
            SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
            loadSpan.DefaultGroup.Load = true;
            Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative = Fenvolia.cSupport.Services.SupportRepresentativeService.Get(defaultEUD.Incident.DefaultOwner, loadSpan);

            // The owner list only contains representatives with at least one group.
            defaultEUD.Incident.DefaultOwnerGroup = supportRepresentative.DefaultGroup.Identifier;

            defaultEUD.Features.Theme = @"TEMPLATE";
            defaultEUD.Incident.DisplayResolution = true;
            defaultEUD.Incident.DisplayCustomerWorkHistory = false;
            defaultEUD.Incident.DisplayCustomFields = false;
            defaultEUD.Incident.DisplayStatus = true;
            defaultEUD.Incident.DisplayPriority = false;
            defaultEUD.Incident.DisplayDateClosed = true;

            defaultEUD.Incident.EnableAssetDisplay = false;

            //  Default Assignee Email Allow - Enabled by default
            defaultEUD.Incident.AllowEmailToAssignee = true;

            // The empty collections created here and below are replaced by the service results.
            IncidentStatusCollection incidentStatusCollection = new IncidentStatusCollection();
            incidentStatusCollection = IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(false));
            defaultEUD.Incident.IncidentStatusesToDisplay = incidentStatusCollection;

            LocationCollection locationCollection = new LocationCollection();
            // Only locations that have available representatives are offered on the desktop.
            locationCollection = LocationCollectionService.GetLocationsWithAvailableReps(new LocationLoadSpan(false));
            defaultEUD.Incident.RepLocationsToDisplay = locationCollection;

            //  Navigator ---------------------------------------------------------------------
            defaultEUD.Navigator = this.CreateDefaultEudNavigationMenu();

            // Only the saves are inside the try; errors while building the desktop, such as an
            // empty owner selection, propagate to the Next handler.
            try
            {
                // The desktop is saved before the global settings, so a failure in the second save
                // leaves the desktop stored while this method returns false.
                EndUserDesktopService.Save(defaultEUD);

                globalConfigData.Save();
                SysConfig.Refresh();
            }
            catch (Exception ex)
            {
                // The error is shown in the desktop step's feedback panel; the Next handler then
                // cancels navigation.
                this.UpdateFeedbackPanel(uxLabelEUDFeedback, uxPanelEUDFeedback, GetExceptionMessageForFeedbackLabel(ex));
                return false;
            }

            // Hiding the panel stops a later Next on this step from installing a second desktop.
            uxPanelDefaultEUD.Visible = false;
            return true;
        }

        /// <summary>
        /// Only checks that the address is not blank after trimming; its format is not checked.
        /// </summary>
        private bool ValidateDefaultEUD()
        {
            if (uxTextBoxEudUrl.Text.Trim() == string.Empty)
            {
                string message = string.Format("{0} field cannot be blank.", EmphasizeValue("End User Desktop URL"));
                UpdateFeedbackPanel(uxLabelEUDFeedback, uxPanelEUDFeedback, message);
                return false;
            }

            return true;
        }

        //  Create Navigation menu using
        //  DefaultEudNavigator.xml file
        EudNavigator CreateDefaultEudNavigationMenu()
        {

            // Server.MapPath resolves the data folder relative to this page's directory; a missing
            // or malformed file throws out of the install.
            System.Xml.XmlDocument navMenuDocument = new System.Xml.XmlDocument();
            // The document is loaded and then serialized back to text because the deserializer
            // takes a string.
            navMenuDocument.Load(Server.MapPath(@"data\DefaultEudNavigator.xml"));
            return EudNavigator.Deserialize(navMenuDocument.OuterXml);
        }
        #endregion

        #region Group WizardControl Event Handlers
        /// <summary>
        /// The help and cancel-help panels are hidden on the welcome step and shown again when it
        /// is left.
        /// </summary>
        protected void WizardStep_Welcome_Activate(object sender, EventArgs e)
        {
            uxPanelHelp.Visible = false;
            uxPanelCancelHelp.Visible = false;
        }

        protected void WizardStep_Welcome_Deactivate(object sender, EventArgs e)
        {
            uxPanelHelp.Visible = true;
            uxPanelCancelHelp.Visible = true;
        }




        /// <summary>
        /// Any existing agreement hides the default settings and explains where to change them, so
        /// the Next handler skips creating another.
        /// </summary>
        protected void WizardStep_ServiceLevelAgreements_Activate(object sender, System.EventArgs e)
        {
            ServiceLevelAgreementCollection serviceLevelAgreements = Fenvolia.cSupport.Services.ServiceLevelAgreementCollectionService.Get(new ServiceLevelAgreementLoadSpan(false));
            // Returning to this step after the default was created also lands here, because the
            // new agreement is then counted.
            if (serviceLevelAgreements.Count > 0)
            {
                this.uxPanelSLADefaultSettings.Visible = false;
                this.UpdateFeedbackPanel(uxLabelSLAFeedback, this.uxPanelSLAFeedback, "A service level agreement now exists. To change these settings or create another service level agreement, go to Incident Management | Service Level Agreements in the Configuration module.");
            }
        }



        /// <summary>
        /// Prepares the desktop step: hides the installer when desktops exist, otherwise fills the
        /// default address and the owner list.
        /// </summary>
        protected void WizardStep_EndUserDesktops_Activate(object sender, System.EventArgs e)
        {
            // Only a null result shows the installer; any returned collection, whatever its count,
            // hides it.
            EndUserDesktopCollection euds = EndUserDesktopService.GetAll();
            if (euds != null)
            {
                uxPanelDefaultEUD.Visible = false;
            }
            else
            {
                uxPanelDefaultEUD.Visible = true;
                
                // The installer is shown but disabled while desktops are turned off globally;
                // CheckBoxEnableEndUserDesktop_CheckedChanged enables it.
                if (SysConfig.Global.EUDEnabled == false)
                {
                    uxPanelDefaultEUD.Enabled = false;
                }

                // Each activation resets the address to a default built from the lower-cased
                // machine name, replacing any earlier edit.
                uxTextBoxEudUrl.Text = string.Format(@"http://{0}/User", Environment.MachineName.ToLower());

                //  Create group of representatives with valid links so that
                //  the dropdown list will have values
                SupportRepresentativeCollection allsupportrepresentationCollection = new SupportRepresentativeCollection();
                SupportRepresentativeLoadSpan supportrepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
                supportrepresentativeLoadSpan.Groups.Load = true;
                supportrepresentativeLoadSpan.DisplayName.Load = true;
                // Groups and display names are loaded, because the filter below reads Groups and
                // the dropdown shows DisplayName.
                allsupportrepresentationCollection = SupportRepresentativeCollectionService.Get(supportrepresentativeLoadSpan, false);
                SupportRepresentativeCollection validsupportrepresentationCollection = new SupportRepresentativeCollection();

                foreach (Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative in allsupportrepresentationCollection)
                {
                    // Only representatives with at least one group are kept, so InstallDefaultEUD
                    // can read the owner's default group.
                    if (supportRepresentative.Groups.Count > 0)
                    {
                        validsupportrepresentationCollection.Add(supportRepresentative);
                    }
                }

                // Items show the display name with the identifier as value; InstallDefaultEUD
                // converts that value back to int.
                this.uxDropDownListDefaultCustomerRequestOwner.DataSource = validsupportrepresentationCollection;
                this.uxDropDownListDefaultCustomerRequestOwner.DataTextField = @"DisplayName";
                this.uxDropDownListDefaultCustomerRequestOwner.DataValueField = @"Identifier";
                this.uxDropDownListDefaultCustomerRequestOwner.DataBind();

            }
        }



        /// <summary>
        /// "1" clears and disables the server box; "0" or any other value enables it for entry.
        /// </summary>
        protected void RadioButtonListUseLocalSMTPServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.uxRadioButtonListUseLocalSMTPServer.SelectedValue)
            {
                case "1":
                    this.uxPanelOutboundSMTPServer.Enabled = false;
                    this.uxTextBoxOutboundSMTPServer.Text = string.Empty;
                    break;
                case "0":
                default:
                    this.uxPanelOutboundSMTPServer.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// The tree is editable only when "Yes" is chosen; the Next handler also installs only on
        /// "Yes".
        /// </summary>
        protected void InstallDefaultCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uxRadioButtonListInstallDefaultCategories.SelectedValue == "Yes")
            {
                this.uxPanelDefaultCategoriesTreeView.Enabled = true;
            }
            else
            {
                this.uxPanelDefaultCategoriesTreeView.Enabled = false;
            }
        }

        /// <summary>
        /// The desktop property fields are editable only when "Yes" is chosen.
        /// </summary>
        protected void InstallDefaultEUD_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.uxRadioButtonListInstallDefaultEUD.SelectedValue == "Yes")
            {
                this.uxPanelDefaultEUDProperties.Enabled = true;
            }
            else
            {
                this.uxPanelDefaultEUDProperties.Enabled = false;
            }
        }


        /// <summary>
        /// Saves the categories flag as soon as the box changes, without waiting for Next, then
        /// refreshes and enables the installer to match.
        /// </summary>
        protected void CheckBoxEnableCategories_CheckedChanged(object sender, EventArgs e)
        {
            //  In Wizard, we enable/disable Category panel whenever user toggles the
            //  checkbox
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                // Only the categories flag is assigned on this new GlobalConfigData before it is
                // saved.
                GlobalConfigData globalConfigData = new GlobalConfigData();

                if (checkBox.Checked == true)
                {
                    globalConfigData.CategoriesEnabled.Value = true;
                }
                else
                {
                    globalConfigData.CategoriesEnabled.Value = false;
                }

                // Refreshing after the save lets SetValuesForCategoriesStep and later reads see
                // the new flag.
                globalConfigData.Save();
                SysConfig.Refresh();

                uxPanelDefaultCategories.Enabled = checkBox.Checked;

            }
        }

        /// <summary>
        /// Saves the desktop flag as soon as the box changes, and stores the step's address as well
        /// when none is stored yet.
        /// </summary>
        protected void CheckBoxEnableEndUserDesktop_CheckedChanged(object sender, System.EventArgs e)
        {
            //  In Wizard, we enable/disable EUD panel whenever user toggles the
            //  checkbox
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {

                GlobalConfigData globalConfigData = new GlobalConfigData();

                if (checkBox.Checked == true)
                {
                    globalConfigData.EUDEnabled.Value = true;

                }
                else
                {
                    globalConfigData.EUDEnabled.Value = false;
                }

                //  Set the EUD URL with the default URL value in the uxTextBoxEudUrl
                //  control, only if the URL has not been populated through another
                //  manner such as an upgrade
                if (SysConfig.Global.UserClientURL == string.Empty)
                {
                    // The address box holds whatever the step currently shows, usually the default
                    // set when the step was activated.
                    globalConfigData.EndUserURL.Value = this.uxTextBoxEudUrl.Text;
                }

                // Saved and refreshed immediately; InstallDefaultEUD writes the address again if a
                // desktop is installed.
                globalConfigData.Save();
                SysConfig.Refresh();

                // The installer panel follows the checkbox, matching the check in
                // WizardStep_EndUserDesktops_Activate.
                uxPanelDefaultEUD.Enabled = checkBox.Checked;

            }
        }


        /// <summary>
        /// Selecting a group row shows the group detail panel.
        /// </summary>
        protected void GridViewGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.uxPanelGroupDetail.Visible = true;
        }

        protected void GridViewGroups_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Relabels the generated Insert link as "Add" whenever the group details view builds its
        /// rows with a footer.
        /// </summary>
        protected void DetailsViewGroup_ItemCreated(object sender, EventArgs e)
        {
            DetailsView detailsView = sender as DetailsView;

            if (detailsView != null)
            {
                // Without a footer row the view has not built its rows, and nothing is changed.
                if (detailsView.FooterRow != null)
                {
                    // The command buttons are expected in the last row's first cell.
                    DetailsViewRow detailsViewRow = detailsView.Rows[(detailsView.Rows.Count - 1)];

                    DataControlFieldCell dataControlFieldCell = (DataControlFieldCell)detailsViewRow.Controls[0];

                    foreach (Control control in dataControlFieldCell.Controls)
                    {
                        LinkButton linkButton = control as LinkButton;
                        if (linkButton != null)
                        {
                            // Only the Insert command is renamed; Cancel and other links keep
                            // their text.
                            if (linkButton.CommandName == "Insert")
                            {
                                linkButton.Text = "Add";
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Requires a non-blank name and a description of at most 255 characters; example: 256
        /// characters cancels the insert and reports the length.
        /// </summary>
        protected void DetailsViewGroup_ItemInserting(object sender, DetailsViewInsertEventArgs e)
        {
            string name = (string)e.Values["Name"];
            if (name == null || name.Trim() == string.Empty)
            {
                UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, "Name is required.");
                e.Cancel = true;
                return;
            }

            TextBox description = ((TextBox)(((DetailsView)sender).FindControl("uxTextBoxGroupDescriptionInsert")));
            // The description box is found in the insert template by ID.
            if (description.Text.Length > 255)
            {
                UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, string.Format("Description must be no more then 255 characters in length.  It is currently {0} characters in length.", EmphasizeValue(description.Text.Length)));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Reports the group insert result, with a separate message for a duplicate name, and
        /// always rebinds the grid.
        /// </summary>
        protected void DetailsViewGroup_ItemInserted(object sender, DetailsViewInsertedEventArgs e)
        {
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;
                if ((e.Exception.InnerException != null) && (e.Exception.InnerException.GetType() == typeof(DuplicateEntryException)))
                {
                    UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, string.Format("A group with the name \"{0}\" already exists.", EmphasizeValue(e.Values["Name"])));
                }
                else
                {
                    UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, GetExceptionMessageForFeedbackLabel(e.Exception));
                }
            }
            else
            {
                UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, string.Format("{0} group added.", EmphasizeValue(e.Values["Name"])));
            }

            this.uxGridViewGroups.DataBind();
        }

        /// <summary>
        /// Rejects an update whose new name is blank or whitespace-only; the description is not
        /// checked on update.
        /// </summary>
        protected void DetailsViewGroup_ItemUpdating(object sender, DetailsViewUpdateEventArgs e)
        {
            string name = (string)e.NewValues["Name"];
            if (name == null || name.Trim() == string.Empty)
            {
                UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, "Name is required.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same pattern as the insert result, using the new name for the duplicate message.
        /// </summary>
        protected void DetailsViewGroup_ItemUpdated(object sender, DetailsViewUpdatedEventArgs e)
        {
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;
                if ((e.Exception.InnerException != null) && (e.Exception.InnerException.GetType() == typeof(DuplicateEntryException)))
                {
                    UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, string.Format("A group with the name \"{0}\" already exists.", EmphasizeValue(e.NewValues["Name"])));
                }
                else
                {
                    UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, GetExceptionMessageForFeedbackLabel(e.Exception));
                }
            }
            else
            {
                UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, "Update successful");
            }

            this.uxGridViewGroups.DataBind();
        }

        /// <summary>
        /// Reports the delete result, rebinds, and hides the detail panel when no group remains
        /// selected.
        /// </summary>
        protected void DetailsViewGroup_ItemDeleted(object sender, DetailsViewDeletedEventArgs e)
        {
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;
                UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, GetExceptionMessageForFeedbackLabel(e.Exception));
            }
            else
            {
                UpdateFeedbackPanel(this.uxLabelGroupFeedback, this.uxPanelGroupFeedback, string.Format("{0} deleted successfully", EmphasizeValue(e.Values["Name"])));
            }

            this.uxGridViewGroups.DataBind();

            // The detail panel is hidden through the details view's parent, the same container
            // LinkButtonCreate_Click shows.
            if (this.uxGridViewGroups.SelectedDataKey == null)
            {
                this.uxDetailsViewGroup.Parent.Visible = false;
            }
        }

        /// <summary>
        /// Cancelling an insert with no selected group leaves nothing to show, so the container is
        /// hidden.
        /// </summary>
        protected void DetailsViewGroup_ModeChanged(object sender, EventArgs e)
        {
            DetailsView detailsView = sender as DetailsView;
            if (detailsView != null)
            {
                if (detailsView.SelectedValue == null)
                {
                    detailsView.Parent.Visible = false;
                }
            }
        }

        protected void DetailsView_DataBound(object sender, EventArgs e)
        {
            DetailsView detailsView = sender as DetailsView;
            if (detailsView != null)
            {
                // The insert button is generated only outside ReadOnly mode, that is in Edit or
                // Insert.
                // Set only when it changes: Mono's DetailsView binds again on every set, which
                // raises DataBound again.
                if (detailsView.AutoGenerateInsertButton != (detailsView.CurrentMode != DetailsViewMode.ReadOnly))
                {
                    detailsView.AutoGenerateInsertButton = (detailsView.CurrentMode != DetailsViewMode.ReadOnly);
                }
            }
        }
        #endregion


        #region Data Source Methods
        /// <summary>
        /// The group and support representative details views' data sources: the names of the
        /// parameters are the views' field names and the keys the Inserting and Updating handlers add.
        /// </summary>
        /// <remarks>
        /// With no row chosen (0) a blank group stands in, so the view, opened for an insert, has a
        /// row to build its insert fields again from on the postback that posts them.
        /// </remarks>
        public static Fenvolia.cSupport.Entities.Group SelectGroup(int identifier)
        {
            // Identifier 0 gives a blank group; any other value loads the group with a full load
            // span.
            return identifier == 0 ? new Fenvolia.cSupport.Entities.Group() : GroupService.Get(identifier, new GroupLoadSpan(true));
        }

        /// <summary>
        /// The name is trimmed but the description is stored as entered; every group created here
        /// is a support representative group.
        /// </summary>
        public static void InsertGroup(string name, string description)
        {
            Fenvolia.cSupport.Entities.Group group = new Fenvolia.cSupport.Entities.Group();
            group.Name = name.Trim();
            group.Description = description;
            group.GroupType = GroupTypes.SupportRepresentative;
            GroupService.Save(group);
        }

        /// <summary>
        /// A new entity built from the identifier gets the new name and description and is saved;
        /// other group fields are not loaded first.
        /// </summary>
        public static void UpdateGroup(int identifier, string name, string description)
        {
            Fenvolia.cSupport.Entities.Group group = new Fenvolia.cSupport.Entities.Group(identifier);
            group.Name = name.Trim();
            group.Description = description;
            GroupService.Save(group);
        }

        /// <summary>
        /// The group is loaded before deleting because the delete service takes the entity, not the
        /// identifier.
        /// </summary>
        public static void DeleteGroup(int identifier)
        {
            GroupService.Delete(GroupService.Get(identifier, new GroupLoadSpan(true)));
        }

        /// <summary>
        /// Feeds the representatives grid with a full load span.
        /// </summary>
        public static SupportRepresentativeCollection SelectSupportRepresentatives()
        {
            return SupportRepresentativeCollectionService.Get(new SupportRepresentativeLoadSpan(true));
        }

        /// <summary>
        /// Identifier 0 gives a blank representative for the insert view; otherwise the default
        /// group is loaded too, so the edit view can show it.
        /// </summary>
        public static Fenvolia.cSupport.Entities.SupportRepresentative SelectSupportRepresentative(int identifier)
        {
            if (identifier == 0)
            {
                return new Fenvolia.cSupport.Entities.SupportRepresentative();
            }
            SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(true);
            loadSpan.DefaultGroup.Load = true;
            return SupportRepresentativeService.Get(identifier, loadSpan);
        }

        /// <summary>
        /// Parameter names match the bound field names plus the password and defaultGroupIdentifier
        /// keys that ItemInserting adds.
        /// </summary>
        public static void InsertSupportRepresentative(string firstName, string lastName, string emailAddress, string login, string password, int defaultGroupIdentifier)
        {
            Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative();
            // Each new representative gets a fresh Guid and the password checked in ItemInserting.
            supportRepresentative.Guid = Guid.NewGuid();
            supportRepresentative.Password = password;
            SaveSupportRepresentative(supportRepresentative, firstName, lastName, emailAddress, login, defaultGroupIdentifier);
        }

        /// <summary>
        /// Chosen by the data source when no password key was added, so the password is not
        /// assigned.
        /// </summary>
        public static void UpdateSupportRepresentative(int identifier, string firstName, string lastName, string emailAddress, string login, int defaultGroupIdentifier)
        {
            SaveSupportRepresentative(new Fenvolia.cSupport.Entities.SupportRepresentative(identifier), firstName, lastName, emailAddress, login, defaultGroupIdentifier);
        }

        /// <summary>
        /// Chosen when ItemUpdating added a confirmed new password.
        /// </summary>
        public static void UpdateSupportRepresentative(int identifier, string firstName, string lastName, string emailAddress, string login, string password, int defaultGroupIdentifier)
        {
            Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier);
            supportRepresentative.Password = password;
            SaveSupportRepresentative(supportRepresentative, firstName, lastName, emailAddress, login, defaultGroupIdentifier);
        }

        /// <summary>
        /// Shared by insert and both updates: trims the text fields, sets the default group by
        /// identifier only, and saves.
        /// </summary>
        private static void SaveSupportRepresentative(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentative, string firstName, string lastName, string emailAddress, string login, int defaultGroupIdentifier)
        {
            supportRepresentative.FirstName = firstName.Trim();
            supportRepresentative.LastName = lastName.Trim();
            supportRepresentative.EmailAddress = emailAddress.Trim();
            supportRepresentative.Login = login.Trim();
            // Only the identifier of the default group is set; the group itself is not loaded.
            supportRepresentative.DefaultGroup = new Fenvolia.cSupport.Entities.Group(defaultGroupIdentifier);
            SupportRepresentativeService.Save(supportRepresentative);
        }

        /// <summary>
        /// Deletes through the representative proxy, disposed when the call returns or throws.
        /// </summary>
        public static void DeleteSupportRepresentative(int identifier)
        {
            using (RepProxyService repProxyService = new RepProxyService())
            {
                repProxyService.Delete(identifier);
            }
        }
        #endregion


        #region Utility Functions
        /// <summary>
        /// HTML-encodes the value's text and wraps it in strong tags; example: "A&amp;B" becomes
        /// &lt;strong&gt;A&amp;amp;B&lt;/strong&gt;, and null gives empty strong tags.
        /// </summary>
        private string EmphasizeValue(object value)
        {
            return string.Format("<strong>{0}</strong>", HttpUtility.HtmlEncode(Convert.ToString(value)));
        }

        /// <summary>
        /// Returns the first field whose header text matches, ignoring case, or null when none
        /// matches.
        /// </summary>
        protected DataControlField FindField(DataControlFieldCollection dataControlFieldCollection, string headerText)
        {
            DataControlField dataControlFieldMatch = null;

            foreach (DataControlField dataControlField in dataControlFieldCollection)
            {
                if (string.Compare(dataControlField.HeaderText, headerText, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    dataControlFieldMatch = dataControlField;
                    break;
                }
            }

            return dataControlFieldMatch;
        }


        /// <summary>
        /// The label shows its text as markup, so callers pass text that is already HTML-encoded or
        /// deliberate HTML.
        /// </summary>
        private void UpdateFeedbackPanel(Label label, Panel panel, string message)
        {
            label.Text = message;
            panel.Visible = true;
        }

        /// <summary>
        /// Builds a feedback message from an exception and its inner exception, removes the
        /// reflection wrapper text, and returns it HTML-encoded.
        /// </summary>
        private string GetExceptionMessageForFeedbackLabel(Exception exception)
        {
            StringBuilder feedback = new StringBuilder();
            feedback.AppendLine(exception.Message);

            if (exception.InnerException != null)
            {
                if (exception.InnerException is DuplicateEntryException)
                {
                    feedback.AppendLine("The record was not saved because a duplicate entry already exists.");
                }
                else
                {
                    feedback.AppendLine(exception.InnerException.Message);
                }
            }

            // Removes the message that wraps exceptions thrown by methods invoked through
            // reflection, such as the data source methods. Example: that wrapper around a
            // DuplicateEntryException leaves only the duplicate sentence once trimmed.
            feedback.Replace("Exception has been thrown by the target of an invocation.", string.Empty);
            // Replaces a literal backslash followed by n with a space; real line breaks added by
            // AppendLine are kept.
            feedback.Replace("\\n", " ");
            // Trim removes the line break left where the wrapper text was; encoding makes the
            // result safe to place in the label.
            return HttpUtility.HtmlEncode(feedback.ToString().Trim());
        }

        #endregion






        /// <summary>
        /// Updates the header and help panel for the new step and records the furthest step
        /// reached.
        /// </summary>
        protected void WizardControl_ActiveStepChanged(object sender, EventArgs e)
        {
            // The header label sits inside the wizard's header template, so it is found by its
            // naming-container path.
            Label uxLabelHeader = (Label)uxWizardControl.FindControl(@"HeaderContainer:uxLabelHeader");
            if (uxLabelHeader != null)
            {
                uxLabelHeader.Text = uxWizardControl.ActiveStep.Title;
            }

            this.uxLabelHelpTitle.Text = uxWizardControl.ActiveStep.Title;

            // Help views follow the naming rule "uxView_" plus the step ID; a step without such a
            // view shows the default help.
            View view = (View)this.uxMultiViewHelp.FindControl("uxView_" + uxWizardControl.ActiveStep.ID);
            if (view != null)
            {
                this.uxMultiViewHelp.SetActiveView(view);
            }
            else
            {
                this.uxMultiViewHelp.SetActiveView(this.uxView_Default);
            }


            // The saved index only grows: example, with 4 saved, going back to 2 keeps 4 and
            // moving on to 5 saves 5, which Page_Load and the sidebar then use.
            if (_wizardConfigurationData.CurrentStepIndex < this.uxWizardControl.ActiveStepIndex)
            {
                _wizardConfigurationData.CurrentStepIndex = this.uxWizardControl.ActiveStepIndex;
                _wizardConfigurationData.Save();
            }


        }

    }
}
