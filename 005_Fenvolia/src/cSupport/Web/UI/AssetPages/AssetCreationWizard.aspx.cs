/*
 * Creates one or more asset records through a multi-step wizard. It can be seeded from a purchase
 * line item named in the query string or from a saved asset profile. The chosen asset type's flags
 * decide which shared field rows appear, and each field's Yes/No radio list marks whether it is
 * re-entered per asset. With no field marked, all assets are saved at once. Otherwise the
 * save-prompt step repeats once per asset, counting down a quantity kept in view state. Assets
 * from a purchase are linked to it and audited on both sides, and the finish step can save the
 * entered values as a profile.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using System.Text;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Entities.LoadSpans;
using AjaxControlToolkit;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
    public partial class AssetCreationWizard : LicensedPageBase
    {
        /// <summary>
        /// Per-request cache behind CurrentProfile. Each postback starts with it null, so the
        /// getter rebuilds it from the identifier stored in the hidden field uxCurrentProfileId.
        /// </summary>
        private AssetProfile _currentProfile;
        /// <summary>
        /// Per-request cache behind SourcePurchase, rebuilt from the query string on first access
        /// in each request.
        /// </summary>
        private Purchase sourcePurchase;

        /// <summary>
        /// Filled by BuildFinalMessage with the created count and the total. For example, 3 and 4
        /// give "3 out of 4 assets created."
        /// </summary>
        private const string finalMessageText = "{0} out of {1} assets created.";
        /// <summary>
        /// Only placeholder {0} appears, so string.Format ignores any extra argument. A count of 3
        /// yields "Remaining assets to be created: 3".
        /// </summary>
        private const string remainingAssetsMessageText = "Remaining assets to be created: {0}";

        /* Wizard/Details Functions */
        #region Properties
        public AssetProfile CurrentProfile
        {
            // Lazily resolves the profile the wizard is editing and caches it for the rest of the
            // request.
            get
            {
                if (this._currentProfile == null)
                {
                    // A blank or "0" hidden value means no saved profile is selected, so an empty
                    // new profile is used.
                    if (this.uxCurrentProfileId.Value.Trim().Length < 1 || this.uxCurrentProfileId.Value == "0")
                    {
                        this._currentProfile = new AssetProfile();
                    }
                    else
                    {
                        // The type is loaded with all its properties and the owner with its
                        // display name, because callers read profile.Type for field configuration
                        // and use the owner to prefill the owner fields.
                        AssetProfileLoadSpan loadSpan = new AssetProfileLoadSpan(true);
                        loadSpan.Type.LoadAllProperties();
                        loadSpan.Owner.DisplayName.Load = true;
                        this._currentProfile = AssetProfileService.Get(Convert.ToInt32(this.uxCurrentProfileId.Value.Trim()), loadSpan);
                    }
                }
                return this._currentProfile;
            }
            // Besides caching, the setter writes the profile's identifier into the hidden field so
            // that the getter can reload the same profile on later postbacks.
            set
            {
                this._currentProfile = value;
                this.uxCurrentProfileId.Value = this._currentProfile.Identifier.ToString();
            }
        }

        /// <summary>
        /// Describes the purchase the assets come from, or an empty new Purchase when any of the
        /// three query values is absent. Callers test IsNew to decide whether to link assets and
        /// write purchase audit entries.
        /// </summary>
        public Purchase SourcePurchase
        {
            get
            {
                if (sourcePurchase == null)
                {
                    // All three query values must be present. Only the id and recipient id are
                    // parsed, and int.Parse throws FormatException if either is not an integer.
                    if (this.Page.Request.QueryString["purchaseId"] != null && this.Page.Request.QueryString["purchaseNumber"] != null
                        && this.Page.Request.QueryString["purchaseRecipientId"] != null)
                    {
                        sourcePurchase = new Purchase(int.Parse(this.Page.Request.QueryString["purchaseId"]));
                        this.sourcePurchase.Number = this.Page.Request.QueryString["purchaseNumber"];
                        this.sourcePurchase.CustomerRecipient = new Customer(int.Parse(this.Page.Request.QueryString["purchaseRecipientId"]));
                        // Marks the approval-related properties for loading on this purchase
                        // object, which is built from its id rather than fetched.
                        this.sourcePurchase.LoadSpan.IsPendingApproval.Load = true;
                        this.sourcePurchase.LoadSpan.ApprovalState.Load = true;

                        // The recipient is first built from its id only. When it is not new, it is
                        // replaced by a fetched customer carrying its display name, which
                        // Page_Load shows in the owner box.
                        if (!this.sourcePurchase.CustomerRecipient.IsNew)
                        {
                            CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
                            loadSpan.DisplayName.Load = true;
                            this.sourcePurchase.CustomerRecipient = CustomerService.Get(this.sourcePurchase.CustomerRecipient.Identifier, loadSpan);
                        }
                    }
                    else
                    {
                        // The empty purchase makes every later IsNew check skip purchase linking
                        // and purchase auditing.
                        sourcePurchase = new Purchase();
                    }
                }

                return sourcePurchase;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs late in each request. It chooses which control gets focus or acts as the form's
        /// default (Enter key) button for the step that is now active.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (this.uxCreationWizard.ActiveStep.ID == this.uxProfileManagementStep.ID)
            {
                this.Page.SetFocus(this.uxLnkNewProfile);
            }
            else if (this.uxCreationWizard.ActiveStep.ID == this.uxAssetFieldsStep.ID)
            {
                // The chained FindControl calls depend on the control IDs in the wizard's step
                // navigation template. If one of those IDs is renamed, FindControl returns null
                // and this line throws NullReferenceException.
                this.Page.Form.DefaultButton =
                    uxCreationWizard.ActiveStep.FindControl("StepNavigationTemplateContainerID").FindControl(
                        "StepNextButton").UniqueID;
            }
            else if (this.uxCreationWizard.ActiveStep.ID == this.uxFinishStep.ID)
            {
                // Same lookup for the finish step, making Enter press the Finish button.
                this.Page.Form.DefaultButton =
                    uxCreationWizard.ActiveStep.FindControl("FinishNavigationTemplateContainerID").FindControl(
                        "FinishButton").UniqueID;
            }

            // The base call comes after the settings so that they are already in place when the
            // page renders.
            base.OnPreRender(e);
        }

        /// <summary>
        /// On the first request it sets up help, type list and initial step. On postbacks it only
        /// recreates the custom field controls, which must be added again on every request for
        /// their posted values to be read.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // One load span is shared by the AssetTypeService.Get calls below.
            AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);

            AssetType currentType;
            // Help display depends on the license: asset-management-only licenses get the help
            // image, others get the help panel.
            if (!this.IsPostBack)
            {
                // Depending on the license type, we should display the asset help.
                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.License.IsAssetManagementOnly)
                {
                    this.uxImageHelp.Visible = true;
                    this.uxDiv_Help.Visible = false;
                }
                else
                {
                    this.uxImageHelp.Visible = false;
                    this.uxDiv_Help.Visible = true;
                }
                
                // Binding here lets the item count below reflect the asset types that are
                // configured.
                this.uxAssetTypeList.DataBind();
                if (this.uxAssetTypeList.Items.Count == 0)
                {
                    // With no asset types the wizard cannot proceed, so a startup script alerts
                    // the user and closes the window.
                    this.Page.ClientScript.RegisterStartupScript(GetType(), "jsscript", "<script language=javascript>alert('In order to create an Asset record, an asset type must be defined in the Configuration module.');window.close();</script>");
                }
                else
                {
                    // A purchaseProductId in the query string opens the wizard straight on the
                    // asset fields step, prefilled from that purchase line.
                    if (Request.QueryString["purchaseProductId"] != null)
                    {

                        // The load span brings in the product's asset type (including its
                        // inventory flag), the product name and the vendor price, all of which are
                        // used below.
                        PurchaseProductLoadSpan purchaseProductLoadSpan = new PurchaseProductLoadSpan(true);
                        purchaseProductLoadSpan.VendorProduct.Product.AssetType.LoadAllProperties();
                        purchaseProductLoadSpan.VendorProduct.Product.Name.Load = true;
                        purchaseProductLoadSpan.VendorProduct.Product.AssetType.IsInventoryType.Load = true;
                        purchaseProductLoadSpan.VendorProduct.Price.Load = true;

                        PurchaseProduct purchaseProduct = PurchaseProductService.Get(int.Parse(Request.QueryString["purchaseProductId"].ToString()), purchaseProductLoadSpan);

                        int amountToCreate;

                        // amountToCreate is required whenever purchaseProductId is given.
                        // int.Parse throws ArgumentNullException if it is missing and
                        // FormatException if it is not an integer.
                        amountToCreate = int.Parse(Request.QueryString["amountToCreate"]);

                        // The type is built from the product's asset type id together with the
                        // product load span's type settings.
                        currentType = new AssetType(purchaseProduct.VendorProduct.Product.AssetType.Identifier, purchaseProductLoadSpan.VendorProduct.Product.AssetType);

                        this.uxCreationWizard.ActiveStepIndex = this.uxCreationWizard.WizardSteps.IndexOf(this.uxAssetFieldsStep);
                        // Inventory types create a single asset that carries the amount as its
                        // unit count. Other types create one asset per unit. For amountToCreate 5,
                        // an inventory type gets quantity "1" and unit count 5, and any other type
                        // gets quantity "5".
                        this.uxAssetQuantity.Text = currentType.IsInventoryType ? "1" : amountToCreate.ToString();
                        this.uxTxtAssetName.Text = purchaseProduct.VendorProduct.Product.Name;

                        this.uxRadNumericTextBox_UnitCount.Value = amountToCreate;

                        if (currentType.IsInventoryType)
                        {
                            // For inventory types both cost and list price start at the purchase
                            // product's Rate. Other types leave the price boxes unchanged.
                            this.uxRadNumericTextBox_ItemCostPrice.Value = (double)purchaseProduct.Rate;
                            this.uxRadNumericTextBox_ItemListPrice.Value = (double)purchaseProduct.Rate;
                        }
                        // Prefills the owner with the purchase's customer recipient when there is
                        // one.
                        if (!this.SourcePurchase.CustomerRecipient.IsNew)
                        {
                            this.uxTxtOwnerName.Text = this.SourcePurchase.CustomerRecipient.DisplayName;
                            this.uxTxtOwnerID.Value = this.SourcePurchase.CustomerRecipient.Identifier.ToString();
                        }

                        // Selects the product's type in the list. If the bound list lacks that
                        // type, a selected item is added for it, so later reads of SelectedValue
                        // return this type.
                        if (!currentType.IsNew)
                        {
                            this.uxAssetTypeList.ClearSelection();
                            ListItem item = this.uxAssetTypeList.Items.FindByValue(currentType.Identifier.ToString());
                            if (item == null)
                            {
                                item = new ListItem(currentType.Type, currentType.Identifier.ToString());
                                item.Selected = true;
                                this.uxAssetTypeList.Items.Add(item);
                            }
                            else
                            {
                                this.uxAssetTypeList.SelectedIndex = this.uxAssetTypeList.Items.IndexOf(item);
                            }
                        }
                        // The first build uses defaults, so custom fields start with their default
                        // values.
                        this.BuildAssetCustomFields(currentType, true);
                    }
                    else
                    {
                        // Without a purchase line, the list's default selection decides the
                        // initial type.
                        currentType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);
                    }
                    // Runs for both first-request paths, showing and hiding the optional rows for
                    // the resolved type.
                    this.ConfigureAssetFields(currentType);
                }
            }
            else
            {
                // The list keeps its items across postbacks, so an empty list here still means no
                // asset types exist.
                if (this.uxAssetTypeList.Items.Count == 0)
                {
                    this.Page.ClientScript.RegisterStartupScript(GetType(), "jsscript", "<script language=javascript>alert('In order to create an Asset record, an asset type must be defined in the Configuration module.');window.close();</script>");
                }
                else
                {
                    currentType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);
                    // Rebuilds the custom field controls without defaults so that the values the
                    // user posted are kept.
                    this.BuildAssetCustomFields(currentType, false);
                }
            }
        }

        /// <summary>
        /// Renders each sidebar entry as a clickable link with the completed image, whatever the
        /// wizard's progress.
        /// </summary>
        protected void SideBarList_OnItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer and separator items carry no step controls, so only data items are
            // handled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                LinkButton sideBarButton = (LinkButton)e.Item.FindControl("SideBarButton");
                Label sideBarButtonText = (Label)e.Item.FindControl("SideBarButtonDisabled");
                Image completedStepImage = (Image)e.Item.FindControl("CompletedImage");
                Image notCompletedStepImage = (Image)e.Item.FindControl("NotCompletedImage");

                // Only the link is null-checked. EnableStep assumes the label and both images
                // exist in the same item.
                if (sideBarButton != null)
                {
                    this.EnableStep(sideBarButton, sideBarButtonText, completedStepImage, notCompletedStepImage);
                }
            }
        }

        /// <summary>
        /// Shows the link and completed image and hides the disabled label and not-completed image.
        /// </summary>
        private void EnableStep(LinkButton linkButton, Label label, Image completedImage, Image notCompletedImage)
        {
            linkButton.Visible = true;
            label.Visible = false;
            completedImage.Visible = true;
            notCompletedImage.Visible = false;
        }

        /// <summary>
        /// Fires when client-side customer selection changes the hidden owner id. It resolves the
        /// id to a display name in the main owner box.
        /// </summary>
        protected void uxTxtOwnerID_ValueChanged(object sender, EventArgs e)
        {
            this.HandleCustomerSelection(this.uxTxtOwnerID.Value, this.uxTxtOwnerName);
        }

        /// <summary>
        /// Same as uxTxtOwnerID_ValueChanged, but for the per-asset owner prompt fields.
        /// </summary>
        protected void uxTxtOwnerPromptID_ValueChanged(object sender, EventArgs e)
        {
            this.HandleCustomerSelection(this.uxTxtOwnerPromptID.Value, this.uxTxtOwnerNamePrompt);
        }

        /// <summary>
        /// Non-numeric text, zero or negative ids, and unknown customers (IsNew) all leave the text
        /// box unchanged.
        /// </summary>
        private void HandleCustomerSelection(string customerIDValue, TextBox textBox)
        {
            int customerId = 0;
            if (Int32.TryParse(customerIDValue, out customerId))
            {
                if (customerId > 0)
                {
                    CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
                    loadSpan.DisplayName.Load = true;

                    Customer customer = CustomerService.Get(customerId, loadSpan);
                    if (!customer.IsNew)
                    {
                        textBox.Text = customer.DisplayName;
                    }
                }
            }
        }

        /// <summary>
        /// On the save-prompt step, Cancel opens a modal asking what to do with the assets not yet
        /// saved. On any other step it closes the window.
        /// </summary>
        protected void WizardControl_CancelButtonClick(object sender, EventArgs e)
        {
            WizardStep activeStep = (WizardStep)this.uxCreationWizard.WizardSteps[this.uxCreationWizard.ActiveStepIndex];

            if (activeStep.ID == this.uxAssetSavePromptStep.ID)
            {
                // The stored countdown excludes the asset currently on screen, so one is added.
                // For a quantity of 4 with asset 1 showing, view state holds 3 and the modal
                // reports 4 remaining.
                int assetsRemaining = Convert.ToInt32(ViewState["assetQuantity"]) + 1;
                string assetText = " asset";
                if (assetsRemaining > 1)
                {
                    assetText += "s";
                }
                this.uxLblAssetsRemaining.Text = string.Format(AssetCreationWizard.remainingAssetsMessageText, assetsRemaining.ToString(), assetText);
                // The modal's OK button is handled by ModalOkButtonClick, which uses the same
                // count.
                this.ModalPopupExtender1.Show();
            }
            else
            {
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "CancelledWizard", "<script language=\"JavaScript\">self.close();</script>");
            }
        }

        /// <summary>
        /// The wizard runs in its own window, so Finish just registers a script that closes it.
        /// </summary>
        protected void uxCreationWizard_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "FinishedWizard", "<script language=\"JavaScript\">self.close();</script>");
        }

        /// <summary>
        /// Handles Next for each step. The active step matches at most one of the three ID checks
        /// below. Setting e.Cancel keeps the wizard on its current step.
        /// </summary>
        protected void uxCreationWizard_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            WizardStep activeStep = (WizardStep)this.uxCreationWizard.WizardSteps[e.CurrentStepIndex];

            AssetType currentType = new AssetType();

            int iQuantity = 0;

            // TryParse leaves iQuantity at 0 when the quantity text is blank or not an integer.
            int.TryParse(this.uxAssetQuantity.Text, out iQuantity);

            // Click from Profile Management
            if (activeStep.ID == this.uxProfileManagementStep.ID)
            {
                // Leaving the profile step without picking a profile resets to the first type and
                // an empty new profile, the same as the new-profile link.
                this.uxAssetTypeList.SelectedIndex = 0;
                this.ClearAssetFields(true);
                AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);

                currentType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);
                this.ConfigureAssetFields(currentType);

                this.CurrentProfile = new AssetProfile();
                // Existing custom field controls are cleared before rebuilding with defaults, so
                // fields from the previous type do not remain.
                this.AssetCustomFields.ClearCustomFields();
                this.BuildAssetCustomFields(currentType, true);
            }

            // Clears any background-color style on the asset name box whenever Next is pressed.
            this.uxTxtAssetName.Style.Remove("background-color");

            // Click from Asset Fields Step
            if (activeStep.ID == this.uxAssetFieldsStep.ID)
            {

                // When validation fails, the client-side custom field check is attached to the
                // Next button again and navigation is cancelled, so the feedback panel is shown on
                // the same step.
                if (!this.ValidateAssetFields(false))
                {
                    ((Button)this.uxCreationWizard.ActiveStep.FindControl("StepNavigationTemplateContainerID").FindControl("StepNextButton")).Attributes.Add("onclick", "return checkCustomFields();");
                    e.Cancel = true;
                    return;
                }

                // totalAssets keeps the full quantity for BuildFinalMessage. assetQuantity becomes
                // the countdown of assets still to be shown after the current one.
                this.ViewState.Add("assetQuantity", iQuantity);
                this.ViewState.Add("totalAssets", iQuantity);

                // The return value is true when at least one field is marked for per-asset entry,
                // so the assets must be entered one at a time.
                bool bNeedExtraForms = this.BuildAssetPromptFields();

                if (bNeedExtraForms)
                {
                    // The first asset is on screen, so the countdown holds the rest. For quantity
                    // 3 the header reads "Creating Asset 1 of 3" and assetQuantity becomes 2.
                    this.Panel1.GroupingText = string.Format("Creating Asset 1 of {0}", iQuantity);
                    ViewState["assetQuantity"] = iQuantity - 1;
                }
                else
                {
                    // With no prompted fields, every asset is saved immediately with the same
                    // shared values. The type is fetched again because ConfigureAssetFields needs
                    // its flags for FillAsset.
                    AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);
                    currentType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);
                    int.TryParse(this.uxAssetQuantity.Text, out iQuantity);

                    for (int i = 0; i < iQuantity; i++)
                    {
                        Asset newAsset = new Asset();
                        newAsset.Guid = Guid.NewGuid();
                        newAsset.Type = currentType;
                        this.FillAsset(newAsset, currentType, false);
                        // Save must come before SubmitCustField and the purchase link, because
                        // both use the identifier the saved asset now carries.
                        AssetService.Save(newAsset);
                        this.AssetCustomFields.SubmitCustField(newAsset.Identifier.ToString(), CustomCollectionType.ASSETS);
                        if (!SourcePurchase.IsNew)
                        {
                            CreateAssetAndAuditHistoryEntries(newAsset, SourcePurchase);
                        }
                    }

                    // Nothing was left uncreated, so BuildFinalMessage reports the full count. The
                    // cancel button is hidden through its CSS class before the wizard jumps to the
                    // finish step.
                    this.ViewState.Add("quantityAssetsNotCreated", 0);
                    this.uxCreationWizard.CancelButtonStyle.CssClass = "hiddenCancelButton";
                    this.uxCreationWizard.ActiveStepIndex = this.uxCreationWizard.WizardSteps.IndexOf(this.uxFinishStep);
                    this.uxLblFinalMessage.Text = this.BuildFinalMessage();
                }
            }

            // Click from Asset Save Prompt Step
            if (activeStep.ID == this.uxAssetSavePromptStep.ID)
            {
                // Validates the prompt boxes (or the shared name, when the name is not prompted)
                // for the asset being entered.
                if (!this.ValidateAssetFields(true))
                {
                    e.Cancel = true;
                    return;
                }

                // Number of assets still to come after the one being saved now.
                int iCurrentAsset = Convert.ToInt32(this.ViewState["assetQuantity"]);

                AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);

                currentType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);

                Asset newAsset = new Asset();
                newAsset.Guid = Guid.NewGuid();
                newAsset.Type = currentType;
                // In prompted mode, fields marked Yes take their per-asset prompt value and the
                // others take the shared value.
                this.FillAsset(newAsset, currentType, true);

                AssetService.Save(newAsset);
                this.AssetCustomFields.SubmitCustField(newAsset.Identifier.ToString(), CustomCollectionType.ASSETS);
                if (!SourcePurchase.IsNew)
                {
                    CreateAssetAndAuditHistoryEntries(newAsset, SourcePurchase);
                }
                // While the countdown is positive, the prompt rows are refilled from the shared
                // values for the next asset and the header is advanced. Cancelling the navigation
                // keeps the same step. For quantity 3: countdown 2 saves asset 1 and shows "2 of
                // 3", then countdown 1 saves asset 2 and shows "3 of 3", then countdown 0 saves
                // asset 3 and reaches the else branch.
                if (iCurrentAsset > 0)
                {
                    this.BuildAssetPromptFields();
                    this.Panel1.GroupingText = $"Creating Asset {iQuantity - iCurrentAsset + 1} of {iQuantity}";
                    ViewState["assetQuantity"] = iCurrentAsset - 1;
                    e.Cancel = true;
                }
                else
                {
                    // The last asset is saved. quantityAssetsNotCreated is never set on this path,
                    // so BuildFinalMessage reads it as 0 and reports all assets created.
                    this.uxCreationWizard.CancelButtonStyle.CssClass = "hiddenCancelButton";
                    this.uxCreationWizard.ActiveStepIndex = this.uxCreationWizard.WizardSteps.IndexOf(this.uxFinishStep);
                    this.uxLblFinalMessage.Text = this.BuildFinalMessage();
                }
            }
        }

        /// <summary>
        /// Keeps the header, help title and help view in step with the active step. On the finish
        /// step it also decides whether a profile save is offered.
        /// </summary>
        protected void WizardControl_ActiveStepChanged(object sender, EventArgs e)
        {
            // The path follows the naming container of the wizard's header template. If the label
            // is not found, the header update is skipped.
            Label lblHeader = (Label)this.uxCreationWizard.FindControl("HeaderContainer:uxLabelHeader");
            if (lblHeader != null)
            {
                lblHeader.Text = this.uxCreationWizard.ActiveStep.Title;
            }
            this.uxLabelHelpTitle.Text = this.uxCreationWizard.ActiveStep.Title;

            // Help views follow the naming rule "uxView_" plus the step ID. Steps without a
            // matching view fall back to uxView_Default.
            View view = (View)this.uxMultiViewHelp.FindControl("uxView_" + this.uxCreationWizard.ActiveStep.ID);
            if (view != null)
            {
                this.uxMultiViewHelp.SetActiveView(view);
            }
            else
            {
                this.uxMultiViewHelp.SetActiveView(this.uxView_Default);
            }

            if (this.uxCreationWizard.ActiveStep.ID == this.uxFinishStep.ID)
            {
                View finalStepView = null;
                // For an existing profile, the current field values are copied into it. The code
                // then reads LoadSpan.IsDirty to decide whether to offer saving the changes.
                if (!this.CurrentProfile.IsNew)
                {
                    this.FillProfile(this.CurrentProfile);
                    if (this.CurrentProfile.LoadSpan.IsDirty)
                    {
                        // Changes exist: the panel for the case without a save button is hidden
                        // and the save prompt names the profile.
                        this.uxPanelSaveProfileNoBtnSave.Visible = false;
                        this.uxLblSaveProfile.Text = string.Format("Save changes to {0} profile?", this.CurrentProfile.ProfileName);
                        finalStepView = (View)this.uxMultiViewHelp.FindControl("uxView_uxFinishStepSaveExisting");
                        if (finalStepView != null)
                        {
                            this.uxMultiViewHelp.SetActiveView(finalStepView);
                        }
                        this.uxBtnSaveProfile.Focus();
                    }
                    else
                    {
                        // No changes: the save panel is hidden and Finish becomes the default
                        // button, so Enter exits the wizard.
                        this.uxPanelSaveProfile.Visible = false;
                        finalStepView = (View)this.uxMultiViewHelp.FindControl("uxView_uxFinishStepExitWizard");
                        if (finalStepView != null)
                        {
                            this.uxMultiViewHelp.SetActiveView(finalStepView);
                        }
                        this.Page.Form.DefaultButton =
                            uxCreationWizard.ActiveStep.FindControl("FinishNavigationTemplateContainerID").FindControl(
                                "FinishButton").UniqueID;
                    }
                }
                else
                {
                    // A new profile gets an empty name and description so the user can name it,
                    // with focus in the name box.
                    this.uxTxtProfileName.Text = string.Empty;
                    this.uxTxtProfileDescription.Text = string.Empty;
                    this.uxTxtProfileName.Focus();
                }
            }
            else if (this.uxCreationWizard.ActiveStep.ID == this.uxAssetFieldsStep.ID)
            {
                // On the asset fields step the client custom field check is attached to Next, so
                // it runs before the form is posted.
                this.uxAssetQuantity.Focus();
                ((Button)this.uxCreationWizard.ActiveStep.FindControl("StepNavigationTemplateContainerID").FindControl("StepNextButton")).Attributes.Add("onclick", "return checkCustomFields();");
            }
        }

        /// <summary>
        /// Loads the profile picked in the grid and opens the wizard at step index 1 with its
        /// values.
        /// </summary>
        protected void uxLinkButton_GridViewProfiles_SelectCommand_onCommand(object sender, CommandEventArgs e)
        {
            // Hard-coded step index. Reordering the wizard's steps changes which step this opens.
            this.uxCreationWizard.ActiveStepIndex = 1;
            AssetProfileLoadSpan profileLoadSpan = new AssetProfileLoadSpan(true);
            profileLoadSpan.Type.LoadAllProperties();
            profileLoadSpan.Owner.DisplayName.Load = true;

            // Assigning through the property also stores the id in the hidden field, so later
            // postbacks reload this profile.
            this.CurrentProfile = AssetProfileService.Get(Convert.ToInt32(e.CommandArgument), profileLoadSpan);
            this.FillFromProfile(this.CurrentProfile);

            // Rows are configured from the profile's own type, after FillFromProfile has selected
            // that type in the list.
            this.ConfigureAssetFields(this.CurrentProfile.Type);
            this.AssetCustomFields.ClearCustomFields();
            this.BuildAssetCustomFields(this.CurrentProfile.Type, true);
            // The order matters: fields are rebuilt with defaults first, then the profile's saved
            // custom values are loaded over them.
            this.AssetCustomFields.LoadCustomFields(CurrentProfile.Identifier.ToString(), CustomCollectionType.ASSET_PROFILES);
        }

        /// <summary>
        /// Reconfigures the fields for a newly selected asset type while keeping that selection.
        /// </summary>
        protected void uxAssetTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);

            AssetType chosenType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);

            // false keeps the newly chosen list item while the other fields are reset.
            this.ClearAssetFields(false);
            this.ConfigureAssetFields(chosenType);

            // On this postback Page_Load has already added fields for the selected type without
            // defaults, so they are cleared before being rebuilt with defaults.
            this.AssetCustomFields.ClearCustomFields();
            this.BuildAssetCustomFields(chosenType, true);
        }

        /// <summary>
        /// Deletes every profile checked in the grid's row selector, then clears the selection.
        /// </summary>
        protected void uxLnkDeleteProfile_onClick(object sender, EventArgs e)
        {
            if (this.uxGridViewProfiles.RowSelector.SelectedValues.Count > 0)
            {
                foreach (string id in this.uxGridViewProfiles.RowSelector.SelectedValues)
                {
                    // Each selected value must be an integer profile id. Convert.ToInt32 throws
                    // FormatException otherwise.
                    AssetProfileService.Delete(new AssetProfile(Convert.ToInt32(id)));
                }
            }
            this.uxGridViewProfiles.RowSelector.ClearSelectedRows(uxGridViewProfiles);
        }

        /// <summary>
        /// Starts an empty profile on step index 1, using the first asset type and blank fields.
        /// </summary>
        protected void uxLnkNewProfile_onClick(object sender, EventArgs e)
        {
            this.uxCreationWizard.ActiveStepIndex = 1;
            this.uxAssetTypeList.SelectedIndex = 0;
            this.ClearAssetFields(true);
            AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);

            // Uses the first type in the list, as set just above.
            AssetType chosenType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);
            this.ConfigureAssetFields(chosenType);
            this.CurrentProfile = new AssetProfile();
            this.AssetCustomFields.ClearCustomFields();
            this.BuildAssetCustomFields(chosenType, true);
        }

        /// <summary>
        /// Saves the current field values as the current profile, new or existing, together with
        /// its custom fields.
        /// </summary>
        protected void uxBtnSaveProfile_onClick(object sender, EventArgs e)
        {
            StringBuilder messageBuilder = new StringBuilder();
            string name = this.uxTxtProfileName.Text.Trim();
            // An empty or whitespace-only name stops the save and shows a one-item HTML list in
            // the finish step's feedback panel.
            if (name.Length < 1)
            {
                messageBuilder.AppendFormat("<li>{0} required.</li>", this.EmphasizeValue("Profile Name"));
                this.UpdateFeedbackPanel(this.uxLabelFinishStepFeedback, this.uxPanelFinishStepFeedback, string.Format("<ul>{0}</ul>", messageBuilder.ToString()));
            }
            else
            {
                this.FillProfile(this.CurrentProfile);
                // SubmitCustField needs the identifier set by this save, so the save comes first.
                AssetProfileService.Save(this.CurrentProfile);

                // Save the Custom Fields for this profile
                this.AssetCustomFields.SubmitCustField(this.CurrentProfile.Identifier.ToString(), CustomCollectionType.ASSET_PROFILES);

                // Once saved, the save form is hidden and the help switches to the exit view, if
                // that view exists.
                this.uxPanelSaveProfileAllFields.Visible = false;
                this.uxLblSaveProfile.Text = "Asset profile has been saved.";
                View finalStepView = (View)this.uxMultiViewHelp.FindControl("uxView_uxFinishStepExitWizard");
                if (finalStepView != null)
                {
                    this.uxMultiViewHelp.SetActiveView(finalStepView);
                }
                // The finish template's Cancel button is hidden and focus moves to Finish, leaving
                // exit as the only action.
                this.uxCreationWizard.ActiveStep.FindControl("FinishNavigationTemplateContainerID").FindControl("CancelButton").Visible = false;
                this.uxCreationWizard.ActiveStep.FindControl("FinishNavigationTemplateContainerID").FindControl("FinishButton").Focus();
            }
        }

        /// <summary>
        /// Confirms the modal opened by Cancel on the save-prompt step. The remaining assets are
        /// either created with the shared values or recorded as not created.
        /// </summary>
        protected void ModalOkButtonClick(object sender, EventArgs e)
        {
            // Same count as the modal showed: the stored countdown plus the asset that was on
            // screen. For quantity 4, cancelling while asset 2 is shown gives 2 + 1 = 3.
            int assetsRemaining = Convert.ToInt32(ViewState["assetQuantity"]) + 1;

            // The choice with value "0" creates the remaining assets with the shared values.
            // FillAsset is called with prompted false, so prompt boxes are ignored.
            if (this.uxRadCancelChoices.SelectedValue == "0")
            {
                AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);
                AssetType currentType = new AssetType();

                currentType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), loadSpan);

                for (int ii = 0; ii < assetsRemaining; ii++)
                {
                    Asset newAsset = new Asset();
                    newAsset.Guid = Guid.NewGuid();
                    newAsset.Type = currentType;
                    this.FillAsset(newAsset, currentType, false);
                    AssetService.Save(newAsset);
                    this.AssetCustomFields.SubmitCustField(newAsset.Identifier.ToString(), CustomCollectionType.ASSETS);
                    this.ViewState.Add("quantityAssetsNotCreated", 0);
                    if (!SourcePurchase.IsNew)
                    {
                        CreateAssetAndAuditHistoryEntries(newAsset, SourcePurchase);
                    }
                }
            }
            else
            {
                // The count is recorded so that BuildFinalMessage subtracts it. With 4 total and 3
                // not created, the message reads "1 out of 4 assets created."
                this.ViewState.Add("quantityAssetsNotCreated", assetsRemaining);
            }

            // Both choices end on the finish step with the cancel button hidden.
            this.uxCreationWizard.CancelButtonStyle.CssClass = "hiddenCancelButton";
            this.uxCreationWizard.ActiveStepIndex = this.uxCreationWizard.WizardSteps.IndexOf(this.uxFinishStep);
            this.uxLblFinalMessage.Text = this.BuildFinalMessage();
        }

        #endregion
        #region Helper Methods

        /// <summary>
        /// Subtracts uncreated assets from the total. Missing view state keys are null, and
        /// Convert.ToInt32 of null returns 0, so an unset quantityAssetsNotCreated means all were
        /// created.
        /// </summary>
        private string BuildFinalMessage()
        {
            int totalAssets = Convert.ToInt32(ViewState["totalAssets"]);
            int assetsLeft = Convert.ToInt32(ViewState["quantityAssetsNotCreated"]);
            int totalCreated = totalAssets - assetsLeft;

            return string.Format(AssetCreationWizard.finalMessageText, totalCreated.ToString(), totalAssets.ToString());
        }

        /// <summary>
        /// Writes the HTML message into the label and makes its panel visible.
        /// </summary>
        private void UpdateFeedbackPanel(Label label, Panel panel, string message)
        {
            label.Text = message;
            panel.Visible = true;
        }

        /// <summary>
        /// Checks either the shared field controls (prompted false) or the per-asset prompt
        /// controls (prompted true). All problems are collected into an HTML list shown in that
        /// step's feedback panel. Returns false if any check failed.
        /// </summary>
        protected bool ValidateAssetFields(bool prompted)
        {
            bool isValid = true;
            StringBuilder messageBuilder = new StringBuilder();
            StringBuilder feedbackBuilder = new StringBuilder();

            // Starts with the shared controls. The prompted branch below swaps in the prompt
            // controls.
            TextBox assetName =
                this.uxTxtAssetName;
            TextBox purchaseDate =
                this.uxTxtPurchaseDate;
            TextBox warrantyExpDate =
                this.uxTxtWarrantyExpDate;
            TextBox maintExpDate =
                this.uxTxtMaintenanceExpDate;
            HiddenField ownerID =
                this.uxTxtOwnerID;
            HtmlTableRow ownerRow =
                this.uxOwnerRow;

            if (prompted)
            {
                assetName =
                    this.uxTxtAssetNamePrompt;
                purchaseDate =
                    this.uxTxtPurchaseDatePrompt;
                warrantyExpDate =
                    this.uxTxtWarrantyExpDatePrompt;
                maintExpDate =
                    this.uxTxtMaintenanceExpDatePrompt;
                ownerID =
                    this.uxTxtOwnerPromptID;
                ownerRow =
                    this.uxOwnerPromptRow;

                // When the name is not prompted per asset, the shared name is the one that will be
                // saved, so that one is checked.
                if (this.uxRadAssetName.SelectedItem.Text == "No")
                {
                    assetName = this.uxTxtAssetName;
                }

                if (assetName.Text.Trim().Length < 1)
                {
                    messageBuilder.AppendFormat("<li>{0} required.</li>", this.EmphasizeValue("Asset Name"));
                    isValid = false;
                }
            }
            else
            {
                // Quantity is checked only on the shared step, since the prompt step never changes
                // it.
                if (this.uxAssetQuantity.Text.Trim().Length < 1)
                {
                    messageBuilder.AppendFormat("<li>{0} cannot be blank.</li>", this.EmphasizeValue("Asset Quantity"));
                    isValid = false;
                }
                else
                {
                    int result = 0;
                    int.TryParse(this.uxAssetQuantity.Text, out result);
                    // TryParse yields 0 on failure, so both "abc" and "-2" get the "greater than
                    // zero" message rather than a parse error.
                    if (result < 1)
                    {
                        messageBuilder.AppendFormat("<li>{0} must be greater than zero.</li>", this.EmphasizeValue("Asset Quantity"));
                        isValid = false;
                    }
                }

                if (assetName.Text.Trim().Length < 1)
                {
                    messageBuilder.AppendFormat("<li>{0} required.</li>", this.EmphasizeValue("Asset Name"));
                    isValid = false;
                }
            }

            // The owner is required only while its row is shown and no owner id (blank or "0") has
            // been chosen.
            if (ownerRow.Style["display"] != "none")
            {
                if (ownerID.Value == string.Empty || ownerID.Value.Equals("0"))
                {
                    AssetTypeLoadSpan assetLoadSpan = new AssetTypeLoadSpan(true);
                    AssetType assetType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), assetLoadSpan);

                    // Owner is required when the type tracks maintenance or warranty and the
                    // matching notify-recipient flags include Owner. ConfigureAssetFields and
                    // BuildAssetPromptFields use the same test to show "*Owner".
                    if ((assetType.TrackMaintenance && ((assetType.MaintenanceWhoToNotify & AssetNotificationRecipient.Owner) > 0)) || 
                        (assetType.TrackWarranty && ((assetType.WarrantyWhoToNotify & AssetNotificationRecipient.Owner) > 0)))
                    {
                        messageBuilder.AppendFormat("<li>{0} required.</li>", this.EmphasizeValue("Owner"));
                        isValid = false;
                    }
                }
            }

            // Blank dates pass. Any other text must parse, so StringToDate will not throw when the
            // asset is filled.
            if (this.IsValidDateField(purchaseDate.Text) == false)
            {
                messageBuilder.AppendFormat("<li>{0} must be a valid date.</li>", this.EmphasizeValue("Purchase Date"));
                isValid = false;
            }

            if (this.IsValidDateField(warrantyExpDate.Text) == false)
            {
                messageBuilder.AppendFormat("<li>{0} must be a valid date.</li>", this.EmphasizeValue("Warranty Expiration Date"));
                isValid = false;
            }

            if (this.IsValidDateField(maintExpDate.Text) == false)
            {
                messageBuilder.AppendFormat("<li>{0} must be a valid date.</li>", this.EmphasizeValue("Maintenance Expiration Date"));
                isValid = false;
            }

            if (isValid == false)
            {
                // Wraps the collected list items in a ul element.
                if (messageBuilder.Length > 0)
                {
                    feedbackBuilder.AppendLine(string.Format("<ul>{0}</ul>", messageBuilder.ToString()));
                }

                // Feedback goes to the panel of whichever step called the check.
                if (prompted)
                {
                    this.UpdateFeedbackPanel(this.uxLabelAssetSavePromptStepFeedback, this.uxPanelAssetSavePromptStepFeedback, feedbackBuilder.ToString());
                }
                else
                {
                    this.UpdateFeedbackPanel(this.uxLabelAssetsFieldsStepFeedback, this.uxPanelAssetsFieldsStepFeedback, feedbackBuilder.ToString());
                }
            }

            return isValid;
        }

        /// <summary>
        /// Blank text counts as a valid date. Any other text is parsed.
        /// </summary>
        protected bool IsValidDateField(string dateField)
        {
            bool isValid = true;
            DateTime date = DateTime.MinValue;
            StringBuilder messageBuilder = new StringBuilder();

            // DateTime.TryParse uses the current culture, so the same text can be valid under one
            // culture and invalid under another.
            if ((dateField.Trim().Length > 0) && (!DateTime.TryParse(dateField.Trim(), out date)))
            {
                isValid = false;
            }

            return isValid;
        }

        private string EmphasizeValue(object value)
        {
            // Wraps a field label in strong tags for the HTML feedback list items.
            return string.Format("<strong>{0}</strong>", value);
        }

        private string DateToString(DateTime date)
        {
            // DateTime.MinValue stands for no date and is shown as blank. StringToDate converts a
            // blank back to MinValue, so the two calls round-trip.
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }
            return date.ToShortDateString();
        }

        private DateTime StringToDate(string date)
        {
            // Blank or whitespace becomes DateTime.MinValue. Any other text goes through
            // Convert.ToDateTime, which throws FormatException if it cannot parse, which is why
            // ValidateAssetFields checks dates before assets are filled.
            if (date.Trim().Length < 1)
            {
                return DateTime.MinValue;
            }
            return Convert.ToDateTime(date.Trim());
        }

        protected bool IsOptionSelected(AssetTypeOptionalFields option, int intOptionalFields)
        {
            // Treats the stored integer as a set of AssetTypeOptionalFields flags. The option
            // counts as selected when its bits overlap the set, making the AND greater than zero.
            AssetTypeOptionalFields fields = (AssetTypeOptionalFields)intOptionalFields;
            return (int)(option & fields) <= 0 ? false : true;
        }

        // Fills in the initial pieces of data for the asset.
        protected void FillAsset(Asset newAsset, AssetType chosenType, bool prompted)
        {
            // Copies the wizard's values onto a new asset. Each field takes the shared value. In
            // prompted mode, a field whose radio reads "Yes" takes the prompt box value instead.
            // Dates and inventory values are written only when the type enables them.
            newAsset.Name = this.uxTxtAssetName.Text;
            if (prompted)
            {
                if (this.uxRadAssetName.SelectedItem.Text == "Yes")
                {
                    newAsset.Name = this.uxTxtAssetNamePrompt.Text;
                }
            }

            // Owners are replaced with a fresh collection that holds at most one customer, or none
            // when no owner id is set.
            if (this.uxOwnerRow.Style["display"] != "none")
            {
                CustomerCollection ownerCollection = new CustomerCollection();
                if (prompted)
                {
                    if (this.uxRadOwner.SelectedItem.Text == "Yes")
                    {
                        // After the prompted owner is used, the prompt owner fields are reset to
                        // "0" and blank. The next BuildAssetPromptFields call refills them from
                        // the shared owner when one is set.
                        if (this.uxTxtOwnerPromptID.Value.Trim() != string.Empty && this.uxTxtOwnerPromptID.Value != "0")
                        {
                            ownerCollection.Add(new Customer(Convert.ToInt32(this.uxTxtOwnerPromptID.Value), new CustomerLoadSpan(true)));
                            this.uxTxtOwnerPromptID.Value = "0";
                            this.uxTxtOwnerNamePrompt.Text = string.Empty;
                        }
                    }
                    else
                    {
                        if (this.uxTxtOwnerID.Value.Trim() != string.Empty && this.uxTxtOwnerID.Value != "0")
                        {
                            ownerCollection.Add(new Customer(Convert.ToInt32(this.uxTxtOwnerID.Value), new CustomerLoadSpan(true)));
                        }
                    }
                }
                else
                {
                    if (this.uxTxtOwnerID.Value.Trim() != string.Empty && this.uxTxtOwnerID.Value != "0")
                    {
                        ownerCollection.Add(new Customer(Convert.ToInt32(this.uxTxtOwnerID.Value), new CustomerLoadSpan(true)));
                    }
                }
                newAsset.Owners = ownerCollection;
            }

            // These text fields are gated on each text box's own display style, not on the row
            // styles that ConfigureAssetFields sets.
            if (this.uxTxtModel.Style["display"] != "none")
            {
                newAsset.Model = this.uxTxtModel.Text;
                if (prompted)
                {
                    if (this.uxRadModel.SelectedItem.Text == "Yes")
                    {
                        newAsset.Model = this.uxTxtModelPrompt.Text;
                    }
                }
            }

            if (this.uxTxtManufacturer.Style["display"] != "none")
            {
                newAsset.Manufacturer = this.uxTxtManufacturer.Text;
                if (prompted)
                {
                    if (this.uxRadManufacturer.SelectedItem.Text == "Yes")
                    {
                        newAsset.Manufacturer = this.uxTxtManufacturerPrompt.Text;
                    }
                }
            }

            if (this.uxTxtTagNumber.Style["display"] != "none")
            {
                newAsset.TagNumber = this.uxTxtTagNumber.Text;
                if (prompted)
                {
                    if (this.uxRadTagNumber.SelectedItem.Text == "Yes")
                    {
                        newAsset.TagNumber = this.uxTxtTagNumberPrompt.Text;
                    }
                }
            }

            if (this.uxTxtSerialNumber.Style["display"] != "none")
            {
                newAsset.SerialNumber = this.uxTxtSerialNumber.Text;
                if (prompted)
                {
                    if (this.uxRadSerialNumber.SelectedItem.Text == "Yes")
                    {
                        newAsset.SerialNumber = this.uxTxtSerialNumberPrompt.Text;
                    }
                }
            }

            if (this.uxTxtLocation.Style["display"] != "none")
            {
                newAsset.Location = this.uxTxtLocation.Text;
                if (prompted)
                {
                    if (this.uxRadLocation.SelectedItem.Text == "Yes")
                    {
                        newAsset.Location = this.uxTxtLocationPrompt.Text;
                    }
                }
            }

            // Purchase date is written only when the type's optional fields include it. Otherwise
            // the asset keeps its default value.
            if (this.IsOptionSelected(AssetTypeOptionalFields.Purchase_Date, chosenType.OptionalFields))
            {
                if (prompted)
                {
                    if (this.uxRadPurchaseDate.SelectedItem.Text == "Yes")
                    {
                        newAsset.PurchaseDate = this.StringToDate(this.uxTxtPurchaseDatePrompt.Text);
                    }
                    else
                    {
                        newAsset.PurchaseDate = this.StringToDate(this.uxTxtPurchaseDate.Text);
                    }
                }
                else
                {
                    newAsset.PurchaseDate = this.StringToDate(this.uxTxtPurchaseDate.Text);
                }
            }

            if (this.uxTxtComments.Style["display"] != "none")
            {
                newAsset.Comments = this.uxTxtComments.Text;
                if (prompted)
                {
                    if (this.uxRadComments.SelectedItem.Text == "Yes")
                    {
                        newAsset.Comments = this.uxTxtCommentsPrompt.Text;
                    }
                }
            }

            // Maintenance and warranty end dates follow the type's tracking flags rather than the
            // optional-field flags.
            if (chosenType.TrackMaintenance)
            {
                if (prompted)
                {
                    if (this.uxRadMaintenanceExpDate.SelectedItem.Text == "Yes")
                    {
                        newAsset.MaintenanceEndDate = this.StringToDate(this.uxTxtMaintenanceExpDatePrompt.Text);
                    }
                    else
                    {
                        newAsset.MaintenanceEndDate = this.StringToDate(this.uxTxtMaintenanceExpDate.Text);
                    }
                }
                else
                {
                    newAsset.MaintenanceEndDate = this.StringToDate(this.uxTxtMaintenanceExpDate.Text);
                }
            }

            if (chosenType.TrackWarranty)
            {
                if (prompted)
                {
                    if (this.uxRadWarrantyExpDate.SelectedItem.Text == "Yes")
                    {
                        newAsset.WarrantyEndDate = this.StringToDate(this.uxTxtWarrantyExpDatePrompt.Text);
                    }
                    else
                    {
                        newAsset.WarrantyEndDate = this.StringToDate(this.uxTxtWarrantyExpDate.Text);
                    }
                }
                else
                {
                    newAsset.WarrantyEndDate = this.StringToDate(this.uxTxtWarrantyExpDate.Text);
                }
            }

            // Unit count, prices and unit label apply only to inventory types.
            if (chosenType.IsInventoryType)
            {
                if (prompted)
                {
                    if (this.uxRadioButtonList_UnitCount.SelectedItem.Text == "Yes")
                    {
                        // The numeric box's Value is a nullable double. An empty box becomes 0 and
                        // any other value is cast to decimal.
                        newAsset.UnitCount = ((!this.uxRadNumericTextBox_UnitCountPrompt.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_UnitCountPrompt.Value.Value);
                    }
                    else
                    {

                        newAsset.UnitCount = ((!this.uxRadNumericTextBox_UnitCount.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_UnitCount.Value.Value);
                    }
                }
                else
                {

                    newAsset.UnitCount = ((!this.uxRadNumericTextBox_UnitCount.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_UnitCount.Value.Value);
                }

                if (prompted)
                {
                    if (this.uxRadioButtonList_ItemCostPrice.SelectedItem.Text == "Yes")
                    {

                        newAsset.ItemCostPrice = ((!this.uxRadNumericTextBox_ItemCostPricePrompt.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemCostPricePrompt.Value.Value);
                    }
                    else
                    {

                        newAsset.ItemCostPrice = ((!this.uxRadNumericTextBox_ItemCostPrice.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemCostPrice.Value.Value);
                    }
                }
                else
                {

                    newAsset.ItemCostPrice = ((!this.uxRadNumericTextBox_ItemCostPrice.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemCostPrice.Value.Value);
                }

                if (prompted)
                {
                    if (this.uxRadioButtonList_ItemListPrice.SelectedItem.Text == "Yes")
                    {

                        newAsset.ItemListPrice = ((!this.uxRadNumericTextBox_ItemListPricePrompt.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemListPricePrompt.Value.Value);
                    }
                    else
                    {

                        newAsset.ItemListPrice = ((!this.uxRadNumericTextBox_ItemListPrice.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemListPrice.Value.Value);
                    }
                }
                else
                {

                    newAsset.ItemListPrice = ((!this.uxRadNumericTextBox_ItemListPrice.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemListPrice.Value.Value);
                }

                if (prompted)
                {
                    if (this.uxRadioButtonList_UnitLabel.SelectedItem.Text == "Yes")
                    {
                        newAsset.UnitLabel = this.uxTextBox_UnitLabelPrompt.Text;
                    }
                    else
                    {
                        newAsset.UnitLabel = this.uxTextBox_UnitLabel.Text;
                    }
                }
                else
                {

                    newAsset.UnitLabel = this.uxTextBox_UnitLabel.Text;
                }
            }
        }

        // Built the custom fields
        protected void BuildAssetCustomFields(AssetType assetType, bool withDefaults)
        {
            // Rebuilds the custom field control set for a type. The asset-wide collection is added
            // first, then the type's own collection when CustomFieldCollectionID is non-zero.
            // withDefaults picks the variant that fills default values. Callers clear the fields
            // first when rebuilding within one request.
            if (!assetType.IsPcAsset)
            {
                // Only non-PC asset types set the custom field area to full height.
                this.AssetCustomFields.Height = Unit.Percentage(100d);
            }

            this.AssetCustomFields.UseBorder = false;

            if (withDefaults)
            {
                this.AssetCustomFields.AddCustomFieldsWithDefaults(CustomCollectionType.ASSETS);
            }
            else
            {
                this.AssetCustomFields.AddCustomFields(CustomCollectionType.ASSETS);
            }

            if (assetType.CustomFieldCollectionID != 0)
            {
                if (withDefaults)
                {
                    this.AssetCustomFields.AddCustomFieldsWithDefaults(assetType.CustomFieldCollectionID);
                }
                else
                {
                    this.AssetCustomFields.AddCustomFields(assetType.CustomFieldCollectionID);
                }
            }

            Asset tmpAsset = new Asset();
            // Loads values keyed by the identifier of a fresh, unsaved Asset object, after the
            // fields have been added.
            this.AssetCustomFields.LoadCustomFields(tmpAsset.Identifier.ToString(), CustomCollectionType.ASSETS);

            // The whole custom field panel is hidden when neither collection contributed a field.
            if (this.AssetCustomFields.GetFieldCount() == 0)
            {
                this.uxCustomFieldPanel.Style.Add("display", "none");
            }
            else
            {
                this.uxCustomFieldPanel.Style.Add("display", string.Empty);
            }
        }

        // Sets the values and the visibility of fields that show/hide depending on user selection.
        protected bool BuildAssetPromptFields()
        {
            // For each field marked "Yes" for per-asset entry, shows its prompt row, copies the
            // shared value in as a starting point, wires date pickers and requests focus. Other
            // prompt rows are hidden. Each Focus call replaces the previous one, so the last shown
            // field in this order gets focus. Returns whether any row is shown.
            bool bSetFocus = false;

            if (this.uxRadMaintenanceExpDate == null || this.uxRadMaintenanceExpDate.SelectedItem.Text == "No")
            {
                this.uxMaintenanceExpDatePromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxMaintenanceExpDatePromptRow.Style.Add("display", string.Empty);
                this.uxTxtMaintenanceExpDatePrompt.Text = this.uxTxtMaintenanceExpDate.Text;

                // The date picker script finds the prompt box by its generated ClientID, so it
                // must be added after the control exists in the page tree.
                this.imgMaintExpDatePromptPicker.Attributes.Add("onclick", "cSupport.openDatePicker('../Common', $('#" + this.uxTxtMaintenanceExpDatePrompt.ClientID + "')[0],false)");

                bSetFocus = true;
                this.uxTxtMaintenanceExpDatePrompt.Focus();
            }

            if (this.uxRadWarrantyExpDate == null || this.uxRadWarrantyExpDate.SelectedItem.Text == "No")
            {
                this.uxWarrantyExpDatePromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxWarrantyExpDatePromptRow.Style.Add("display", string.Empty);
                this.uxTxtWarrantyExpDatePrompt.Text = this.uxTxtWarrantyExpDate.Text;
                this.imgWarrExpDatePromptPicker.Attributes.Add("onclick", "cSupport.openDatePicker('../Common', $('#" + this.uxTxtWarrantyExpDatePrompt.ClientID + "')[0],false)");

                bSetFocus = true;
                this.uxTxtWarrantyExpDatePrompt.Focus();
            }

            if (this.uxRadComments == null || this.uxRadComments.SelectedItem.Text == "No")
            {
                this.uxCommentsPromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxCommentsPromptRow.Style.Add("display", string.Empty);
                this.uxTxtCommentsPrompt.Text = this.uxTxtComments.Text;

                bSetFocus = true;
                this.uxTxtCommentsPrompt.Focus();
            }

            if (this.uxRadPurchaseDate == null || this.uxRadPurchaseDate.SelectedItem.Text == "No")
            {
                this.uxPurchaseDatePromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxPurchaseDatePromptRow.Style.Add("display", string.Empty);
                this.uxTxtPurchaseDatePrompt.Text = this.uxTxtPurchaseDate.Text;

                this.imgPurchaseDatePromptPicker.Attributes.Add("onclick", "cSupport.openDatePicker('../Common', $('#" + this.uxTxtPurchaseDatePrompt.ClientID + "')[0],false)");

                bSetFocus = true;
                this.uxTxtPurchaseDatePrompt.Focus();
            }

            if (this.uxRadLocation == null || this.uxRadLocation.SelectedItem.Text == "No")
            {
                this.uxLocationPromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxLocationPromptRow.Style.Add("display", string.Empty);
                this.uxTxtLocationPrompt.Text = this.uxTxtLocation.Text;

                bSetFocus = true;
                this.uxTxtLocationPrompt.Focus();
            }

            if (this.uxRadSerialNumber == null || this.uxRadSerialNumber.SelectedItem.Text == "No")
            {
                this.uxSerialNumberPromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxSerialNumberPromptRow.Style.Add("display", string.Empty);
                this.uxTxtSerialNumberPrompt.Text = this.uxTxtSerialNumber.Text;

                bSetFocus = true;
                this.uxTxtSerialNumberPrompt.Focus();
            }

            if (this.uxRadTagNumber == null || this.uxRadTagNumber.SelectedItem.Text == "No")
            {
                this.uxTagNumberPromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxTagNumberPromptRow.Style.Add("display", string.Empty);
                this.uxTxtTagNumberPrompt.Text = this.uxTxtTagNumber.Text;

                bSetFocus = true;
                this.uxTxtTagNumberPrompt.Focus();
            }

            if (this.uxRadManufacturer == null || this.uxRadManufacturer.SelectedItem.Text == "No")
            {
                this.uxManufacturerPromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxManufacturerPromptRow.Style.Add("display", string.Empty);
                this.uxTxtManufacturerPrompt.Text = this.uxTxtManufacturer.Text;

                bSetFocus = true;
                this.uxTxtManufacturerPrompt.Focus();
            }

            if (this.uxModelRow == null || this.uxRadModel.SelectedItem.Text == "No")
            {
                this.uxModelPromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxModelPromptRow.Style.Add("display", string.Empty);
                this.uxTxtModelPrompt.Text = this.uxTxtModel.Text;

                bSetFocus = true;
                this.uxTxtModelPrompt.Focus();
            }

            // The owner prompt copies the shared owner's id and display name when one is set. Its
            // label gains an asterisk under the same required-owner rule used by validation.
            if (this.uxRadOwner.SelectedItem.Text == "No")
            {
                this.uxOwnerPromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxOwnerPromptRow.Style.Add("display", string.Empty);

                if (this.uxTxtOwnerID.Value != string.Empty && this.uxTxtOwnerID.Value != "0")
                {
                    // Fetches the customer with a full load span to show its display name in the
                    // prompt.
                    Customer customer = CustomerService.Get(Convert.ToInt32(this.uxTxtOwnerID.Value), new CustomerLoadSpan(true));
                    this.uxTxtOwnerNamePrompt.Text = customer.DisplayName;
                    this.uxTxtOwnerPromptID.Value = this.uxTxtOwnerID.Value;
                }

                AssetTypeLoadSpan assetLoadSpan = new AssetTypeLoadSpan(true);
                AssetType assetType = AssetTypeService.Get(Convert.ToInt32(this.uxAssetTypeList.SelectedValue), assetLoadSpan);

                if ((assetType.TrackMaintenance && ((assetType.MaintenanceWhoToNotify & AssetNotificationRecipient.Owner) > 0)) ||
                    (assetType.TrackWarranty && ((assetType.WarrantyWhoToNotify & AssetNotificationRecipient.Owner) > 0)))
                {
                    this.uxHrefOwnerPrompt.InnerHtml = "*Owner";
                }
                else
                {
                    this.uxHrefOwnerPrompt.InnerHtml = "Owner";
                }

                bSetFocus = true;
                this.uxHrefOwnerPrompt.Focus();
            }

            if (this.uxRadAssetName.SelectedItem.Text == "No")
            {
                this.uxAssetNamePromptRow.Style.Add("display", "none");
            }
            else
            {
                this.uxAssetNamePromptRow.Style.Add("display", string.Empty);
                this.uxTxtAssetNamePrompt.Text = this.uxTxtAssetName.Text;

                bSetFocus = true;
                this.uxTxtAssetNamePrompt.Focus();
            }

            if (this.uxRadioButtonList_UnitCount == null || this.uxRadioButtonList_UnitCount.SelectedItem.Text == "No")
            {
                this.uxtr_UnitCountPrompt.Style.Add("display", "none");
            }
            else
            {
                this.uxtr_UnitCountPrompt.Style.Add("display", string.Empty);
                // Numeric prompt boxes copy the shared nullable value directly, so an empty shared
                // box leaves the prompt empty too.
                this.uxRadNumericTextBox_UnitCountPrompt.Value = this.uxRadNumericTextBox_UnitCount.Value;

                bSetFocus = true;
                this.uxRadNumericTextBox_UnitCountPrompt.Focus();
            }

            if (this.uxRadioButtonList_ItemCostPrice == null || this.uxRadioButtonList_ItemCostPrice.SelectedItem.Text == "No")
            {
                this.uxtr_ItemCostPricePrompt.Style.Add("display", "none");
            }
            else
            {
                this.uxtr_ItemCostPricePrompt.Style.Add("display", string.Empty);
                this.uxRadNumericTextBox_ItemCostPricePrompt.Value = this.uxRadNumericTextBox_ItemCostPrice.Value;

                bSetFocus = true;
                this.uxRadNumericTextBox_ItemCostPricePrompt.Focus();
            }

            if (this.uxRadioButtonList_ItemListPrice == null || this.uxRadioButtonList_ItemListPrice.SelectedItem.Text == "No")
            {
                this.uxtr_ItemListPricePrompt.Style.Add("display", "none");
            }
            else
            {
                this.uxtr_ItemListPricePrompt.Style.Add("display", string.Empty);
                this.uxRadNumericTextBox_ItemListPricePrompt.Value = this.uxRadNumericTextBox_ItemListPrice.Value;

                bSetFocus = true;
                this.uxRadNumericTextBox_ItemListPricePrompt.Focus();
            }

            if (this.uxRadioButtonList_UnitLabel == null || this.uxRadioButtonList_UnitLabel.SelectedItem.Text == "No")
            {
                this.uxtr_UnitLabelPrompt.Style.Add("display", "none");
            }
            else
            {
                this.uxtr_UnitLabelPrompt.Style.Add("display", string.Empty);
                this.uxTextBox_UnitLabelPrompt.Text = this.uxTextBox_UnitLabel.Text;

                bSetFocus = true;
                this.uxTextBox_UnitLabelPrompt.Focus();
            }

            // A true result makes the Next handler show the per-asset step instead of saving all
            // assets at once.
            return bSetFocus;
        }

        // Shows/hides optional fields.
        protected void ConfigureAssetFields(AssetType chosenType)
        {
            // Shows or hides each optional row from the type's flags. Every hidden field has its
            // radio forced to index 1, the same index ClearAssetFields uses as the not-prompted
            // default. FillFromProfile selects index 0 for prompted fields. This keeps hidden
            // fields out of the prompt step.
            if (this.IsOptionSelected(AssetTypeOptionalFields.Owner, chosenType.OptionalFields))
            {
                this.uxOwnerRow.Style.Add("display", string.Empty);

                if ((chosenType.TrackMaintenance && ((chosenType.MaintenanceWhoToNotify & AssetNotificationRecipient.Owner) > 0)) ||
                    (chosenType.TrackWarranty && ((chosenType.WarrantyWhoToNotify & AssetNotificationRecipient.Owner) > 0)))
                {
                    // The asterisk marks Owner as required under the same rule ValidateAssetFields
                    // enforces.
                    this.uxHrefOwner.InnerHtml = "*Owner";
                }
                else
                {
                    this.uxHrefOwner.InnerHtml = "Owner";
                }
            }
            else
            {
                this.uxOwnerRow.Style.Add("display", "none");
                this.uxRadOwner.SelectedIndex = 1;
            }

            if (this.IsOptionSelected(AssetTypeOptionalFields.Model, chosenType.OptionalFields))
            {
                this.uxModelRow.Style.Add("display", string.Empty);
            }
            else
            {
                this.uxModelRow.Style.Add("display", "none");
                this.uxRadModel.SelectedIndex = 1;
            }

            if (this.IsOptionSelected(AssetTypeOptionalFields.Manufacturer, chosenType.OptionalFields))
            {
                this.uxManufacturerRow.Style.Add("display", string.Empty);
            }
            else
            {
                this.uxManufacturerRow.Style.Add("display", "none");
                this.uxRadManufacturer.SelectedIndex = 1;
            }

            if (this.IsOptionSelected(AssetTypeOptionalFields.Tag_Number, chosenType.OptionalFields))
            {
                this.uxTagNumberRow.Style.Add("display", string.Empty);
            }
            else
            {
                this.uxTagNumberRow.Style.Add("display", "none");
                this.uxRadTagNumber.SelectedIndex = 1;
            }

            if (this.IsOptionSelected(AssetTypeOptionalFields.Serial_Number, chosenType.OptionalFields))
            {
                this.uxSerialNumberRow.Style.Add("display", string.Empty);
            }
            else
            {
                this.uxSerialNumberRow.Style.Add("display", "none");
                this.uxRadSerialNumber.SelectedIndex = 1;
            }

            if (this.IsOptionSelected(AssetTypeOptionalFields.Location, chosenType.OptionalFields))
            {
                this.uxLocationRow.Style.Add("display", string.Empty);
            }
            else
            {
                this.uxLocationRow.Style.Add("display", "none");
                this.uxRadLocation.SelectedIndex = 1;
            }

            if (this.IsOptionSelected(AssetTypeOptionalFields.Purchase_Date, chosenType.OptionalFields))
            {
                this.uxPurchaseDateRow.Style.Add("display", string.Empty);
                // The date picker is wired only while the row is shown. Warranty and maintenance
                // dates follow the type's tracking flags instead of optional fields.
                this.imgPurchaseDatePicker.Attributes.Add("onclick", "cSupport.openDatePicker('../Common', $('#" + this.uxTxtPurchaseDate.ClientID + "')[0],false)");
            }
            else
            {
                this.uxPurchaseDateRow.Style.Add("display", "none");
                this.uxRadPurchaseDate.SelectedIndex = 1;
            }

            if (this.IsOptionSelected(AssetTypeOptionalFields.Comments, chosenType.OptionalFields))
            {
                this.uxCommentsRow.Style.Add("display", string.Empty);
            }
            else
            {
                this.uxCommentsRow.Style.Add("display", "none");
                this.uxRadComments.SelectedIndex = 1;
            }

            if (chosenType.TrackWarranty)
            {
                this.uxWarrantyExpDateRow.Style.Add("display", string.Empty);
                this.imgWarrExpDatePicker.Attributes.Add("onclick", "cSupport.openDatePicker('../Common', $('#" + this.uxTxtWarrantyExpDate.ClientID + "')[0],false)");
            }
            else
            {
                this.uxWarrantyExpDateRow.Style.Add("display", "none");
                this.uxRadWarrantyExpDate.SelectedIndex = 1;
            }

            if (chosenType.TrackMaintenance)
            {
                this.uxMaintenanceExpDateRow.Style.Add("display", string.Empty);
                this.imgMaintExpDatePicker.Attributes.Add("onclick", "cSupport.openDatePicker('../Common', $('#" + this.uxTxtMaintenanceExpDate.ClientID + "')[0],false)");
            }
            else
            {
                this.uxMaintenanceExpDateRow.Style.Add("display", "none");
                this.uxRadMaintenanceExpDate.SelectedIndex = 1;
            }

            // Inventory types show all four unit and price rows together. Other types hide them
            // and set their radios to index 1.
            if (chosenType.IsInventoryType)
            {
                this.uxtr_UnitCount.Style.Add("display", string.Empty);
                this.uxtr_ItemCostPrice.Style.Add("display", string.Empty);
                this.uxtr_ItemListPrice.Style.Add("display", string.Empty);
                this.uxtr_UnitLabel.Style.Add("display", string.Empty);
            }
            else
            {
                this.uxtr_UnitCount.Style.Add("display", "none");
                this.uxtr_ItemCostPrice.Style.Add("display", "none");
                this.uxtr_ItemListPrice.Style.Add("display", "none");
                this.uxtr_UnitLabel.Style.Add("display", "none");
                this.uxRadioButtonList_UnitCount.SelectedIndex = 1;
                this.uxRadioButtonList_ItemCostPrice.SelectedIndex = 1;
                this.uxRadioButtonList_ItemListPrice.SelectedIndex = 1;
                this.uxRadioButtonList_UnitLabel.SelectedIndex = 1;
            }
        }

        // Transfers data from the profile to the asset fields objects.
        protected void FillFromProfile(AssetProfile profile)
        {
            // Copies a profile into the shared fields and radio lists. Radios are set to index 0
            // only for prompted fields and are otherwise left as they are.
            this.uxTxtProfileName.Text = profile.ProfileName;
            this.uxTxtProfileDescription.Text = profile.ProfileDescription;
            this.uxAssetTypeList.ClearSelection();
            // If the profile's type is not in the list, the first type is selected instead.
            ListItem item = this.uxAssetTypeList.Items.FindByValue(profile.Type.Identifier.ToString());
            if (item != null)
            {
                item.Selected = true;
            }
            else
            {
                this.uxAssetTypeList.SelectedIndex = 0;
            }
            this.uxTxtAssetName.Text = profile.AssetName;
            if (profile.AssetNamePrompt)
            {
                this.uxRadAssetName.SelectedIndex = 0;
            }
            if (!profile.Owner.IsNew)
            {
                this.uxTxtOwnerID.Value = profile.Owner.Identifier.ToString();
                // The owner name is built from first and last name here, while other owner fields
                // show DisplayName.
                this.uxTxtOwnerName.Text = profile.Owner.FirstName + " " + profile.Owner.LastName;
            }
            if (profile.OwnerPrompt)
            {
                this.uxRadOwner.SelectedIndex = 0;
            }

            this.uxTxtComments.Text = profile.Comments;
            if (profile.CommentsPrompt)
            {
                this.uxRadComments.SelectedIndex = 0;
            }

            this.uxTxtLocation.Text = profile.Location;
            if (profile.LocationPrompt)
            {
                this.uxRadLocation.SelectedIndex = 0;
            }

            this.uxTxtManufacturer.Text = profile.Manufacturer;
            if (profile.ManufacturerPrompt)
            {
                this.uxRadManufacturer.SelectedIndex = 0;
            }

            this.uxTxtModel.Text = profile.Model;
            if (profile.ModelPrompt)
            {
                this.uxRadModel.SelectedIndex = 0;
            }

            this.uxTxtSerialNumber.Text = profile.SerialNumber;
            if (profile.SerialNumberPrompt)
            {
                this.uxRadSerialNumber.SelectedIndex = 0;
            }

            this.uxTxtTagNumber.Text = profile.TagNumber;
            if (profile.TagNumberPrompt)
            {
                this.uxRadTagNumber.SelectedIndex = 0;
            }

            // DateToString turns DateTime.MinValue into a blank box, matching how FillProfile
            // stores blank dates.
            this.uxTxtMaintenanceExpDate.Text = this.DateToString(profile.MaintenanceEndDate);
            if (profile.MaintenanceEndDatePrompt)
            {
                this.uxRadMaintenanceExpDate.SelectedIndex = 0;
            }

            this.uxTxtWarrantyExpDate.Text = this.DateToString(profile.WarrantyEndDate);
            if (profile.WarrantyEndDatePrompt)
            {
                this.uxRadWarrantyExpDate.SelectedIndex = 0;
            }

            this.uxTxtPurchaseDate.Text = this.DateToString(profile.PurchaseDate);
            if (profile.PurchaseDatePrompt)
            {
                this.uxRadPurchaseDate.SelectedIndex = 0;
            }

            // Decimal profile values are cast to double for the numeric boxes.
            this.uxRadNumericTextBox_UnitCount.Value = (double)profile.UnitCount;
            if (profile.UnitCountPrompt)
            {
                this.uxRadioButtonList_UnitCount.SelectedIndex = 0;
            }

            this.uxRadNumericTextBox_ItemCostPrice.Value = (double)profile.ItemCostPrice;
            if (profile.ItemCostPricePrompt)
            {
                this.uxRadioButtonList_ItemCostPrice.SelectedIndex = 0;
            }

            this.uxRadNumericTextBox_ItemListPrice.Value = (double)profile.ItemListPrice;
            if (profile.ItemListPricePrompt)
            {
                this.uxRadioButtonList_ItemListPrice.SelectedIndex = 0;
            }

            this.uxTextBox_UnitLabel.Text = profile.UnitLabel.ToString();
            if (profile.UnitLabelPrompt)
            {
                this.uxRadioButtonList_UnitLabel.SelectedIndex = 0;
            }
        }

        // Transfers data from the asset fields objects back to the profile.
        protected void FillProfile(AssetProfile profile)
        {
            // Copies the shared fields back into the profile, the reverse of FillFromProfile. Only
            // the type id is set, so profile.Type is a reference built from the selected list
            // value.
            profile.ProfileName = this.uxTxtProfileName.Text.Trim();
            profile.ProfileDescription = this.uxTxtProfileDescription.Text.Trim();
            profile.Type = new AssetType(Convert.ToInt32(this.uxAssetTypeList.SelectedValue));
            profile.AssetName = this.uxTxtAssetName.Text;
            // Every prompt flag is true unless its radio reads exactly "No".
            profile.AssetNamePrompt = ((this.uxRadAssetName.SelectedItem.Text == "No") ? false : true);
            // A blank or "0" owner id stores an empty new Customer as the owner.
            if (this.uxTxtOwnerID.Value != string.Empty && this.uxTxtOwnerID.Value != "0")
            {
                profile.Owner = new Customer(Convert.ToInt32(this.uxTxtOwnerID.Value), new CustomerLoadSpan(true));
            }
            else
            {
                profile.Owner = new Customer();
            }
            profile.OwnerPrompt = this.uxRadOwner.SelectedItem.Text == "No" ? false : true;
            profile.Comments = this.uxTxtComments.Text;
            profile.CommentsPrompt = this.uxRadComments.SelectedItem.Text == "No" ? false : true;
            profile.Location = this.uxTxtLocation.Text;
            profile.LocationPrompt = this.uxRadLocation.SelectedItem.Text == "No" ? false : true;
            profile.Manufacturer = this.uxTxtManufacturer.Text;
            profile.ManufacturerPrompt = this.uxRadManufacturer.SelectedItem.Text == "No" ? false : true;
            profile.Model = this.uxTxtModel.Text;
            profile.ModelPrompt = this.uxRadModel.SelectedItem.Text == "No" ? false : true;
            profile.SerialNumber = this.uxTxtSerialNumber.Text;
            profile.SerialNumberPrompt = this.uxRadSerialNumber.SelectedItem.Text == "No" ? false : true;
            profile.TagNumber = this.uxTxtTagNumber.Text;
            profile.TagNumberPrompt = this.uxRadTagNumber.SelectedItem.Text == "No" ? false : true;
            // Blank dates become DateTime.MinValue through StringToDate. Non-blank text that
            // cannot parse throws FormatException.
            profile.MaintenanceEndDate = this.StringToDate(this.uxTxtMaintenanceExpDate.Text);
            profile.MaintenanceEndDatePrompt = this.uxRadMaintenanceExpDate.SelectedItem.Text == "No" ? false : true;
            profile.WarrantyEndDate = this.StringToDate(this.uxTxtWarrantyExpDate.Text);
            profile.WarrantyEndDatePrompt = this.uxRadWarrantyExpDate.SelectedItem.Text == "No" ? false : true;
            profile.PurchaseDate = this.StringToDate(this.uxTxtPurchaseDate.Text);
            profile.PurchaseDatePrompt = this.uxRadPurchaseDate.SelectedItem.Text == "No" ? false : true;
            // Empty numeric boxes are saved as 0.
            profile.UnitCount = ((!this.uxRadNumericTextBox_UnitCount.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_UnitCount.Value.Value);
            profile.UnitCountPrompt = this.uxRadioButtonList_UnitCount.Text == "No" ? false : true;
            profile.ItemCostPrice = ((!this.uxRadNumericTextBox_ItemCostPrice.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemCostPrice.Value.Value);
            profile.ItemCostPricePrompt = this.uxRadioButtonList_ItemCostPrice.Text == "No" ? false : true;
            profile.ItemListPrice = ((!this.uxRadNumericTextBox_ItemListPrice.Value.HasValue) ? (decimal)0 : (decimal)this.uxRadNumericTextBox_ItemListPrice.Value.Value);
            profile.ItemListPricePrompt = this.uxRadioButtonList_ItemListPrice.Text == "No" ? false : true;
            profile.UnitLabel = this.uxTextBox_UnitLabel.Text;
            profile.UnitLabelPrompt = this.uxRadioButtonList_UnitLabel.Text == "No" ? false : true;

        }

        /// <summary>
        /// Resets the shared fields to blank, the owner id to "0" and every radio to index 1. false
        /// keeps the current type selection, which the type-change handler needs.
        /// </summary>
        protected void ClearAssetFields(bool clearAssetTypeList)
        {
            if (clearAssetTypeList)
            {
                this.uxAssetTypeList.SelectedIndex = 0;
            }
            this.uxTxtAssetName.Text = string.Empty;
            this.uxRadAssetName.SelectedIndex = 1;
            // "0" is the value the rest of the page reads as no owner.
            this.uxTxtOwnerID.Value = "0";
            this.uxTxtOwnerName.Text = string.Empty;
            this.uxRadOwner.SelectedIndex = 1;
            this.uxTxtModel.Text = string.Empty;
            this.uxRadModel.SelectedIndex = 1;
            this.uxTxtManufacturer.Text = string.Empty;
            this.uxRadManufacturer.SelectedIndex = 1;
            this.uxTxtTagNumber.Text = string.Empty;
            this.uxRadTagNumber.SelectedIndex = 1;
            this.uxTxtSerialNumber.Text = string.Empty;
            this.uxRadSerialNumber.SelectedIndex = 1;
            this.uxTxtLocation.Text = string.Empty;
            this.uxRadLocation.SelectedIndex = 1;
            this.uxTxtComments.Text = string.Empty;
            this.uxRadComments.SelectedIndex = 1;
            this.uxTxtPurchaseDate.Text = string.Empty;
            this.uxRadPurchaseDate.SelectedIndex = 1;
            this.uxTxtWarrantyExpDate.Text = string.Empty;
            this.uxRadWarrantyExpDate.SelectedIndex = 1;
            this.uxTxtMaintenanceExpDate.Text = string.Empty;
            this.uxRadMaintenanceExpDate.SelectedIndex = 1;
            this.uxRadNumericTextBox_UnitCount.Text = string.Empty;
            this.uxRadNumericTextBox_ItemCostPrice.Text = string.Empty;
            this.uxTextBox_UnitLabel.Text = string.Empty;
            this.uxRadioButtonList_UnitCount.SelectedIndex = 1;
            this.uxRadioButtonList_ItemCostPrice.SelectedIndex = 1;
            this.uxRadioButtonList_ItemListPrice.SelectedIndex = 1;
            this.uxRadioButtonList_UnitLabel.SelectedIndex = 1;
        }

        /// <summary>
        /// Called after the asset is saved, because every step uses its identifier. Writes an asset
        /// audit entry with the purchase title and link, then a purchase audit entry with the same
        /// timestamp, keyed by purchase number. It then links the asset to the purchase and queues
        /// a client call for it.
        /// </summary>
        private void CreateAssetAndAuditHistoryEntries(Asset asset, Purchase purchase)
        {
            AssetAuditHistory assetAuditHistory = new AssetAuditHistory();
            assetAuditHistory.Asset = new Asset(asset.Identifier);
            assetAuditHistory.CreatedDate = DateTime.Now;
            assetAuditHistory.Entry = $"- New asset created from {purchase.Title} {PurchaseService.GetPurchaseLink(purchase)}.";
            // Both audit entries are owned by the support representative of the current session.
            assetAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            AssetAuditHistoryService.Save(assetAuditHistory);

            PurchaseAuditHistory purchaseAuditHistory = new PurchaseAuditHistory();
            purchaseAuditHistory.PurchaseNumber = purchase.Number;
            purchaseAuditHistory.CreatedDate = assetAuditHistory.CreatedDate;
            purchaseAuditHistory.Entry = $"- Received {AssetService.GetAssetLink(asset)} asset.";
            purchaseAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            PurchaseAuditHistoryService.Save(purchaseAuditHistory);

            // Records the purchase-asset association after both audit entries are saved.
            PurchaseService.SaveAssociatedAsset(purchase, asset);
            // Client script blocks are deduplicated by type and key. Putting the asset identifier
            // in the key makes each asset saved in one request, as in the bulk loops, queue its
            // own handleAssetCreation call.
            ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), $"updateAsset{asset.Identifier}", $"handleAssetCreation( '{asset.Identifier}' );", true);
        }
        #endregion
    }
}
