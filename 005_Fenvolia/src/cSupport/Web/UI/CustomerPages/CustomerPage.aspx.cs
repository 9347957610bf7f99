/*
 * Runs the customer profile page. It loads one customer record, which is new, copied from a
 * similar profile, or fetched by ID. It fills the form controls from that record, and on every
 * postback it writes the posted form values back into the same record before the click handlers
 * run. CurrentCustomer builds the record once per request and writes its identifier to the hidden
 * txtID field, which is how later postbacks find it again. Page_Load shows or hides tabs from
 * system configuration, runs HandleLoad on the first request or HandlePostBack on later ones, and
 * then rebuilds groups, others to notify, editability and menus. btnSubmit_Click expects the
 * record to already hold the UI values, then saves it with its configuration item link, SLA and
 * company follow-ups and custom fields.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Imaging;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Exceptions;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Web.UI.WebControls;
using Telerik.Web.UI;
using Config = Fenvolia.cSupport.Data.Proxy.Config;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.CustomerPages
{
  /// <summary>
  /// Summary description for Customer.
  /// </summary>
  public partial class CustomerPage : BanneredPageBase
  {
    /// <summary>
    /// Customer whose details TransferProfileData copies into a new record when the page is opened
    /// with SimilarProfile=True. It stays null when no source ID is given.
    /// </summary>
    private Customer _similarProfile;
    /// <summary>
    /// Per-request cache behind CurrentCustomer. The getter fills it on first access, and
    /// btnRefreshGroups_ServerClick clears it to force a reload from the service.
    /// </summary>
    private Customer _customerRecord;

    #region Properties

    /// <summary>
    /// Gets or sets if the Customer Information should appear disabled.
    /// </summary>
    /// <value>If true, the information will appear disabled.</value>
    public bool UseSimilarProfile { get; set; }

    /// <summary>
    /// Gets or sets the Customer from which to copy information
    /// if using the Similar Profile link.
    /// </summary>
    /// <value>The Customer from which to copy information.</value>
    public Customer SimilarProfile
    {
      // While no profile is set, every read creates a new empty Customer, so changes made to the
      // returned object are not kept between reads.
      get { return _similarProfile ?? new Customer(); }
      set { _similarProfile = value; }
    }

    /// <summary>
    /// Gets or sets the current customer.
    /// </summary>
    /// <value>The current customer.</value>
    public Customer CurrentCustomer
    {
      get
      {
        // Built lazily so every handler in one request works on the same record. The page object
        // is recreated per request, so this load runs again on each postback.
        if (_customerRecord == null)
        {
          try
          {
            // Each flag below marks a related property for loading with the record. A new field
            // that this page reads from the record generally needs a matching flag here.
            var ls = new CustomerLoadSpan(true);

            ls.Company.DisplayName.Load = true;
            ls.Groups.Load = true;
            ls.ServiceLevelAgreement.Name.Load = true;
            ls.Groups.Name.Load = true;
            ls.Groups.Load = true;
            ls.PrimaryGroup.Name.Load = true;
            ls.ADSyncSource.Label.Load = true;
            ls.ADSyncSource.Active.Load = true; //EUD
            ls.LdapSyncSource.Label.Load = true;
            ls.LdapSyncSource.Active.Load = true; //EUD
            ls.LdapSyncSource.MappedColumns.Load = true; //EUD
            ls.AllowedToSelectVendor.Load = true;
            ls.AllowedToEditRate.Load = true;
            ls.AllowedToSubmitPurchase.Load = true;
            ls.CanViewServiceCost.Load = true;
            ls.IsVendor.Load = true;
            ls.CostCenter.Name.Load = true;
            ls.JobFunction.Name.Load = true;
            ls.Assets.Name.Load = true;
            ls.AssociatedConfigurationItem.Name.Load = true;
            ls.Companies.Name.Load = true;
            ls.Companies.PrimaryContact.DisplayName.Load = true;
            ls.Companies.CompanyRelationshipLabel.Load = true;
            ls.Companies.Groups.Name.Load = true;

            // Others-to-notify data is only requested when that feature is on, which matches the
            // guard around LoadOthersToNotify in Page_Load.
            if (Config.SysConfig.Global.OthersToNotifyEnabled)
            {
              ls.OtherCustomersToNotify.DisplayName.Load = true;
              ls.OtherCustomersToNotify.EmailAddress.Load = true;
              ls.OtherCustomersToNotify.Company.Name.Load = true;
              ls.OtherRepsToNotify.DisplayName.Load = true;
              ls.OtherRepsToNotify.EmailAddress.Load = true;
            }

            // The purchasing cycle is nested under the approvals switch, the same nesting that
            // LoadApprovalCycles and LoadCustomerFromUI use.
            if (Config.SysConfig.Incident.Approvals.Enabled)
            {
              ls.ApprovalCycle.Name.Load = true;

              if (Config.SysConfig.Global.UsePurchasing)
              {
                ls.PurchasingApprovalCycle.Name.Load = true;
              }
            }

            // On a postback the query string is ignored. The record is found again through the
            // identifier that this getter wrote into txtID on the earlier request.
            if (IsPostBack)
            {
              var id = GetIntFieldValue(txtID);

              // An identifier of 0 gives a fresh in-memory record without a service call. This
              // covers an unsaved customer, and also an empty or non-numeric txtID, which
              // GetIntFieldValue turns into 0.
              _customerRecord = id == 0 ? new Customer(id, ls) : CustomerService.Get(id, ls);
            }
            else if ((Request.QueryString["SimilarProfile"] != null) &&
                     (Request.QueryString["SimilarProfile"] == "True"))
            {
              // The edited record is always new here. The ID in the query string names the profile
              // to copy from, not the customer being edited.
              _customerRecord = new Customer(0, ls);

              UseSimilarProfile = true;

              if (Request.QueryString["ID"] != null)
              {
                // A non-numeric ID throws at this point, which lands in the catch below and
                // redirects to the error page.
                int custId = int.Parse(Request.QueryString["ID"]);
                SimilarProfile = CustomerService.Get(custId, ls);
              }
            }
            else if (Request.QueryString["ID"] != null)
            {
              _customerRecord = CustomerService.Get(int.Parse(Request.QueryString["ID"]), ls);
            }
            else
            {
              // No ID means a new customer. An optional Company query value pre-fills the company
              // with only its name fields loaded.
              _customerRecord = new Customer(0, ls);

              //this is so we can catch "new customer" requests to add a specific company
              if (Request.QueryString["Company"] != null)
              {
                var cLs = new CompanyLoadSpan(false);
                cLs.Name.Load = true;
                cLs.DisplayName.Load = true;
                _customerRecord.Company = CompanyService.Get(int.Parse(Request.QueryString["Company"]), cLs);
              }
            }

            // Because this page may be a popup, we need to keep track
            // of the ID on the client side so that it can be accessed
            // by pages serving as attributes (e.g., Asset.aspx).
            txtID.Value = _customerRecord.Identifier.ToString();
          }
          catch (Exception ex)
          {
            // Wraps any load failure and adds whether it was a postback and which identifier was
            // requested, so the published exception records what the page was asked for.
            var exception = new FenvoliaException(
              "Unable to get the specified Customer Record", ex);

            exception.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());

            if (Page.IsPostBack)
              exception.AdditionalInformation.Add(
                "Customer Identifier", txtID.Value);
            else
              exception.AdditionalInformation.Add(
                "Customer Identifier", Request.QueryString["ID"]);

            ExceptionManager.Publish(exception);
            // Response.Redirect with one argument ends the response, so in normal flow the caller
            // does not go on to use the null record.
            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound");
          }
        }

        return _customerRecord;
      }

      set
      {
        // Assigning null only clears the cache. txtID keeps its value, so the next read reloads
        // the same customer through the postback branch.
        _customerRecord = value;

        // Because this page may be a popup, we need to keep track
        // of the ID on the client side so that it can be accessed
        // by pages serving as attributes (e.g., Asset.aspx).
        if (_customerRecord != null)
          txtID.Value = _customerRecord.Identifier.ToString();
      }
    }

    #region Page Load & Init

    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
      // Approval rows appear only when the licence is not asset-management-only and approvals are
      // on. The purchasing row additionally needs purchasing.
      if (!SysConfig.License.IsAssetManagementOnly && SysConfig.Incident.Approvals.Enabled)
      {
        uxTR_Approvals.Visible = true;
        if (SysConfig.Global.UsePurchasing)
          uxTR_Purchasing.Visible = true;
      }
      // On most requests this is the first read of CurrentCustomer, so the load, the error
      // redirect and the txtID write described in the getter happen here.
      uxHistoryViewer.EntityIdentifier = CurrentCustomer.Identifier;
      uxHistoryViewer.HistoryType = HistoryTypes.AuditHistory;
      uxHistoryViewer.EntityType = SupportedHistoryEntities.Customer;
      // Custom field controls are cleared, recreated and refilled from stored values on every
      // request, and LoadCustomFields hides their tab when there are none.
      LoadCustomFields();

      // The company viewer receives its own Customer instance built from the same identifier and
      // load span, rather than CurrentCustomer itself.
      uxCustomerCompanyViewer.Customer = new Customer(
        CurrentCustomer.Identifier, CurrentCustomer.LoadSpan);

      // The postback path copies posted values into CurrentCustomer during Load. ASP.NET raises
      // control events after Load, so btnSubmit_Click and the other handlers see a record that
      // already holds the form values.
      if (Page.IsPostBack)
      {
        HandlePostBack();
      }
      else
      {
        HandleLoad();
        // Records the company identifier shown on first load. btnSubmit_Click sets it again from
        // txtCompanyID after each save.
        txtPreviousCompanyID.Value = txtCompanyID.Value;
        uxHistoryViewer.LoadHistory();
      }

      // Tab index 4 is shown and hidden together with the vendor product viewer. Both need the
      // IsVendor box to be visible and ticked, and purchasing to be on.
      uxVendorProductViewer.Visible = uxRadTabStrip.Tabs[4].Visible = uxCheckBox_IsVendor.Visible && uxCheckBox_IsVendor.Checked && SysConfig.Global.UsePurchasing;
      uxTableRow_CostCenterSelect.Visible = SysConfig.Global.UsePurchasing;
      uxVendorProductViewer.VendorId = CurrentCustomer.Identifier;
      uxVendorProductViewer.VendorType = EntityTypes.Customer;

      // Runs after HandlePostBack, so the group lists are rebuilt from CurrentCustomer.Groups as
      // just read from the UI rather than kept as posted.
      LoadGroups();

      if (SysConfig.Global.OthersToNotifyEnabled)
      {
        LoadOthersToNotify();
      }

      // Runs after the load paths so that LimitFieldEditability can override the editability set
      // while the form was filled.
      LoadUIFromConfig();

      // The menus depend on whether the customer is new and on the company, location and
      // department text boxes filled earlier in this request.
      InitMenus();
      if (!SysConfig.License.IsAssetManagementOnly && SysConfig.Global.UseServiceContracts)
      {
        // The service contract viewer gets a Customer that carries only the identifier. Without
        // the feature, tab 5 and its page view are hidden.
        uxServiceContractViewer.Container = new Customer(CurrentCustomer.Identifier);
      }
      else
      {
        uxRadTabStrip.Tabs[5].Visible = false;
        uxPageView_ServiceContracts.Visible = false;
      }
      // For single-level companies the multi-company group area is hidden and the label refers to
      // one company. Otherwise the single-company block is hidden instead.
      if (!SysConfig.Global.UseMultiLevelCompanies)
      {
        centerGroup.Style.Add(HtmlTextWriterStyle.Display, "none");
        uxLabel_GroupAssociation.Text = "* Denotes groups associated with the customer's company";
      }
      else
      {
        uxDiv_SingleCompany.Style.Add(HtmlTextWriterStyle.Display, "none");
        uxLabel_GroupAssociation.Text = "* Denotes groups associated with the customer’s related companies";
      }
      // Asset-management-only licences also hide tab 3 with the EUD access view, and the SLA row.
      if (SysConfig.License.IsAssetManagementOnly)
      {
        uxRadTabStrip.Tabs[3].Visible = false;
        uxPageView_EUDAccess.Visible = false;
        uxTR_SLA.Visible = false;
      }
      uxTableRow_AssociatedConfigurationItem.Visible = SysConfig.Global.UseCMDB;
      // Must stay last, after every tab visibility change above, because it numbers only the tabs
      // that are visible.
      AdjustSectionAccessKeys();
    }
    #endregion

    #region Page Load Helpers

    /// <summary>
    /// Copies the posted form back into CurrentCustomer. For saved customers it then runs
    /// DisableSyncedFields again, using the record's current source.
    /// </summary>
    private void HandlePostBack()
    {
      LoadCustomerFromUI();

      // Possibly the synced flags have been removed for these fields.
      // If so, need to handle that here.
      if (!CurrentCustomer.IsNew)
      {
        DisableSyncedFields();
      }
    }

    /// <summary>
    /// First-request setup. It binds the SLA and approval lists before anything selects values in
    /// them, then fills the form for either a new or an existing customer.
    /// </summary>
    private void HandleLoad()
    {
      uxDiv_Help.Visible = !SysConfig.License.IsAssetManagementOnly;
      // Must run before InitExistingCustomer and TransferProfileData, because both select the
      // customer's SLA in this list.
      LoadSLATypes();

      if (SysConfig.Incident.Approvals.Enabled)
      {
        LoadApprovalCycles();
      }
      
      // The vendor block and the three purchasing permission rows all follow the purchasing
      // switch. DisableEUDOptions can hide the rows again later.
      divIsVendor.Visible = uxTableRow_PurchaseSubmit.Visible
          = uxTableRow_VendorSelect.Visible
          = uxTableRow_RateEdit.Visible
          = SysConfig.Global.UsePurchasing;

      uxTableRow_ShowServiceCost.Visible = SysConfig.Global.UseServiceCatalogs;

      // The page starts with the password box. InitExistingCustomer and LimitFieldEditability swap
      // it for the reset link when a password is already stored.
      DisplayPasswordTextBox();

      // The asset viewer is given CurrentCustomer itself. btnSubmit_Click assigns it again after a
      // save.
      uxAssetViewer.AssetContainer = CurrentCustomer;

      if (CurrentCustomer.IsNew)
      {
        InitNewCustomer();

        // Disable the History page if the new Customer has not been saved.
        uxRadTabStrip.Tabs[2].Visible = false;
        uxPageView_History.Visible = false;
      }
      else
      {
        InitExistingCustomer();

        // Enable the History page now that the Customer has been saved.
        uxRadTabStrip.Tabs[2].Visible = true;
        uxPageView_History.Visible = true;
      }

      uxHistoryViewer.LoadHistory();
      // Builds the header from the enabled features. With change management and purchasing on, and
      // assets and service contracts off, this gives "Incidents/Changes/Purchases", so the label
      // reads "Can View Incidents/Changes/Purchases For:".
      var viewHeader = string.Format("Incidents{0}{1}{2}{3}", SysConfig.Global.UseChangeManagement ? "/Changes" : string.Empty, SysConfig.Asset.Enabled ? "/Assets" : string.Empty, SysConfig.Global.UsePurchasing ? "/Purchases" : string.Empty, SysConfig.Global.UseServiceContracts ? "/Service Contracts" : string.Empty);
      uxLabel_ViewHeader.Text = string.Format("Can View {0} For:", viewHeader);

      LoadAvatar();

      // Limits the configuration item picker to items that can be associated with a customer.
      uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.Customer;
    }

    private void LoadAvatar()
    {
      // An avatar that IsNew has no stored image, so the placeholder is shown. Otherwise the image
      // is served by the avatar handler using its identifier.
      uxImage_Avatar.ImageUrl = !CurrentCustomer.AvatarImage.IsNew
        ? string.Format("../Handlers/AvatarHandler.ashx?ID={0}", CurrentCustomer.AvatarImage.Identifier)
        : "../ApprovalGraph/Images/noAvatar.png";

      // The remove link exists only while a stored avatar is present.
      uxLinkButton_RemoveAvatar.Visible = !CurrentCustomer.AvatarImage.IsNew;
    }

    protected void uxLinkButton_RemoveAvatar_Click(object sender, EventArgs e)
    {
      // Setting the hidden field to 0 matters because LoadCustomerFromUI rebuilds AvatarImage from
      // it on every postback. The entity is also reset here because Page_Load already read the
      // form during this request.
      uxHiddenField_AvatarImageId.Value = "0";
      CurrentCustomer.AvatarImage = new UserAvatarImage();
      uxLinkButton_RemoveAvatar.Visible = false;

      LoadAvatar();
    }

    private void InitNewCustomer()
    {
      // Check permissions.
      if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
      {
        // DenyPermission redirects, which ends the response before the rest of this setup runs.
        DenyPermission();
      }

      if (UseSimilarProfile)
      {
        // Copies address, group, company, SLA and approval data from SimilarProfile into the new
        // record and its controls.
        TransferProfileData();
      }

      Page.Title = "New Customer Profile";
      // A fresh Guid goes into txtGUID and into the attachments URL. LoadCustomerFromUI reads it
      // back on each postback, so attachments added before the first save share the record's GUID.
      CurrentCustomer.Guid = Guid.NewGuid();
      txtGUID.Value = CurrentCustomer.Guid.ToString();
      txtDataSourceDisplay.Text = "Direct Entry";

      // A pre-filled company is also marked changed through txtIsCompanyDirty. btnSubmit_Click
      // resets that flag to false after saving.
      if (!CurrentCustomer.Company.IsNew)
      {
        txtCompanyID.Value = CurrentCustomer.Company.Identifier.ToString();
        txtCompany.Text = CurrentCustomer.Company.DisplayName;
        txtIsCompanyDirty.Value = bool.TrueString;
      }

      ifraAttachments.Attributes["src"] =
          "Attachments.aspx?GUID=" + CurrentCustomer.Guid;

      // Purchase submit starts unticked on a new record, so the dependent vendor and rate boxes
      // start disabled, the same state uxCheckBox_PurchaseSubmit_CheckedChanged gives.
      uxCheckBox_VendorSelect.Enabled = false;
      uxCheckBox_RateEdit.Enabled = false;
    }

    private void InitExistingCustomer()
    {
      // Check permissions.
      if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
      {
        // Without edit rights the request is redirected before any stored data is written into the
        // form.
        DenyPermission();
      }

      LoadUIFromDataBase();

      // This is a little kludgy.  If the customer record has a password
      // then prevent its being overwritten with the non-encoded word
      // "password" that gets passed form the UI listing.
      if (CurrentCustomer.Password != string.Empty)
      {
        // Showing the link hides the password box, so no text is posted from it and
        // LoadCustomerFromUI leaves the stored hash alone.
        DisplayPasswordLink();
      }

      // Runs after the form is filled so that fields owned by a directory source are locked over
      // the loaded values.
      DisableSyncedFields();

      Page.Title = "Customer Profile for " + CurrentCustomer.DisplayName;

      // Disable profile if no create or edit rights are available.
      if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)
          || CurrentCustomer.PendingDeletion )
      {
        // Pending deletion locks the profile even for reps who hold edit rights.
        DisableCustomerProfile();
      }
    }

    private void LoadUIFromDataBase()
    {
      txtAddress1.Text = CurrentCustomer.Address1;
      txtAddress2.Text = CurrentCustomer.Address2;
      txtAddress3.Text = CurrentCustomer.Address3;
      txtCity.Text = CurrentCustomer.City;
      txtState.Text = CurrentCustomer.AddressState;
      txtZIPCode.Text = CurrentCustomer.PostalCode;
      txtCountry.Text = CurrentCustomer.Country;
      txtLocation.Text = CurrentCustomer.Location;
      txtManager.Text = CurrentCustomer.Manager;
      txtDepartment.Text = CurrentCustomer.Department;
      uxCheckBox_IsVendor.Checked = CurrentCustomer.IsVendor;
      uxCheckBox_PurchaseSubmit.Checked = CurrentCustomer.AllowedToSubmitPurchase;
      uxCheckBox_VendorSelect.Checked = CurrentCustomer.AllowedToSelectVendor;
      // The vendor and rate boxes are enabled only when purchase submission is allowed, the same
      // rule as in the CheckedChanged handler.
      uxCheckBox_VendorSelect.Enabled = CurrentCustomer.AllowedToSubmitPurchase;
      uxCheckBox_RateEdit.Checked = CurrentCustomer.AllowedToEditRate;
      uxCheckBox_RateEdit.Enabled = CurrentCustomer.AllowedToSubmitPurchase;
      uxCheckBox_ShowServiceCost.Checked = CurrentCustomer.CanViewServiceCost;
      txtGUID.Value = CurrentCustomer.Guid.ToString();
      // These hidden fields carry the related identifiers across postbacks. LoadCustomerFromUI
      // reads them with Int32.Parse, so they must always hold an integer.
      uxHiddenField_CostCenterId.Value = CurrentCustomer.CostCenter.Identifier.ToString();
      uxHiddenField_JobFunctionId.Value = CurrentCustomer.JobFunction.Identifier.ToString();
      uxHiddenField_AvatarImageId.Value = CurrentCustomer.AvatarImage.Identifier.ToString();
      uxCostCenterSelect.CostCenterText = CurrentCustomer.CostCenter.Name;
      uxCostCenterSelect.JobFunctionText = CurrentCustomer.JobFunction.Name;

      var otherEmailAddresses = CurrentCustomer.AdditionalEmailAddresses.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (var emailAddress in otherEmailAddresses)
      {
        // Item text keeps its case and the value is lower-cased. LoadCustomerFromUI rebuilds the
        // stored string from the text only.
        uxRadListBox_AdditionalEmailAddresses.Items.Add(new RadListBoxItem(emailAddress, emailAddress.ToLower()));
      }

      if (!CurrentCustomer.Company.IsNew)
      {
        txtCompanyID.Value = CurrentCustomer.Company.Identifier.ToString();
        txtCompany.Text = CurrentCustomer.Company.Name;
      }

      // Selects the SLA in the list that LoadSLATypes bound, and appends it when the list lacks
      // it.
      SelectSLA();

      if (SysConfig.Incident.Approvals.Enabled)
      {
        // Unlike SelectSLA, a cycle missing from the list is not appended. Nothing is selected, so
        // the first entry, "None" with value 0, stays selected.
        var thisItem = uxDropDownList_ApprovalCycle.Items.FindByValue(CurrentCustomer.ApprovalCycle.Identifier.ToString());
        if (thisItem != null)
          thisItem.Selected = true;

        if (SysConfig.Global.UsePurchasing)
        {
          var thisItem2 = uxDropDownList_PurchasingApprovalCycle.Items.FindByValue(CurrentCustomer.PurchasingApprovalCycle.Identifier.ToString());
          if (thisItem2 != null)
            thisItem2.Selected = true;
        }
      }

      txtFirstName.Text = CurrentCustomer.FirstName;
      txtLastName.Text = CurrentCustomer.LastName;
      txtCustomerNumber.Text = CurrentCustomer.CustomerID;
      txtTitle.Text = CurrentCustomer.Title;
      txtEmail.Text = CurrentCustomer.EmailAddress;
      txtPhone.Text = CurrentCustomer.Phone;
      txtCellular.Text = CurrentCustomer.Cellular;
      txtFax.Text = CurrentCustomer.Fax;
      txtUserName.Text = CurrentCustomer.Login;
      txtUserName2.Text = CurrentCustomer.SecondaryLogin;
      // Don't load the password.  If the user were to blindly save,
      // they would replace what is there with the non-encoded literal
      // "password".
      txtComments.Text = CurrentCustomer.Comments;
      // The source is kept twice: as a number in txtDataSource, which is read back only for new
      // customers, and as the enum name for display.
      txtDataSource.Value = ((Int32)CurrentCustomer.Source).ToString();
      txtDataSourceDisplay.Text = CurrentCustomer.Source.ToString();
      uxLinkButton_AssociatedConfigurationItem.Text = CurrentCustomer.AssociatedConfigurationItem.Name;
      // The client click opens the configuration item page in a new window and returns false, so
      // no postback follows.
      uxLinkButton_AssociatedConfigurationItem.OnClientClick = String.Format("window.open('../ConfigurationItem/Default.aspx?ID={0}'); return false;", CurrentCustomer.AssociatedConfigurationItem.Identifier);
      uxHiddenField_ConfigurationItemIdentifier.Value = CurrentCustomer.AssociatedConfigurationItem.Identifier.ToString();

      // Set the specifics regarding the customer data source.
      if (CurrentCustomer.Source == CustomerSource.ActiveDirectory)
      {
        // An empty sync source label shows "Deleted definition" after the source name.
        txtDataSourceDisplay.Text += string.Format(
          " - {0}", string.IsNullOrEmpty(CurrentCustomer.ADSyncSource.Label) ? "Deleted definition" : CurrentCustomer.ADSyncSource.Label);
      }
      else if (CurrentCustomer.Source == CustomerSource.LDAP)
      {
        txtDataSourceDisplay.Text += string.Format(
          " - {0}", string.IsNullOrEmpty(CurrentCustomer.LdapSyncSource.Label) ? "Deleted definition" : CurrentCustomer.LdapSyncSource.Label);
      }

      // Keeps the synchronization key on the client between requests.
      txtSyncKey.Value = CurrentCustomer.SynchronizationKey;

      cbIsApproved.Checked = CurrentCustomer.ApprovedToAccessEUD;
      cbCanViewCompanyIncidents.Checked = CurrentCustomer.AllowedToViewCompanyIncidents;
      cbCanViewDeptIncidents.Checked = CurrentCustomer.AllowedToViewDepartmentIncidents;
      cbCanViewLocIncidents.Checked = CurrentCustomer.AllowedToViewLocationIncidents;
      cbCanViewGroupIncidents.Checked = CurrentCustomer.AllowedToViewAssociatedGroupsIncidents;

      // Points the attachments frame at the record's GUID, as InitNewCustomer does for new
      // records.
      ifraAttachments.Attributes["src"] =
          "Attachments.aspx?GUID=" + CurrentCustomer.Guid;
    }

    private void SelectSLA()
    {
      // Leaves the list unchanged when the customer has no SLA, so "None" stays selected.
      ListItem thisItem = null;
      if (!CurrentCustomer.ServiceLevelAgreement.IsNew)
      {
        var slaIdentifier = CurrentCustomer.ServiceLevelAgreement.Identifier;
        string custSLAType = slaIdentifier.ToString();

        // Matches on the identifier text, for example SLA 7 matches the list value "7".
        thisItem = lstSLAType.Items.FindByValue(custSLAType);

        if (thisItem == null)
        {
          // An SLA missing from the bound list is appended with its own name and then selected, so
          // the posted value still names it on the next save.
          lstSLAType.Items.Add(new ListItem(CurrentCustomer.ServiceLevelAgreement.Name,
                               CurrentCustomer.ServiceLevelAgreement.Identifier.ToString()));

          // Select the custom item.
          lstSLAType.SelectedIndex = lstSLAType.Items.Count - 1;
        }
        else
        {
          thisItem.Selected = true;
        }
      }
    }

    /// <summary>
    /// Called from TransferProfileData only. It applies the SelectSLA pattern to both approval
    /// lists and appends a cycle missing from a list.
    /// </summary>
    private void SelectApprovalCycle()
    {
      ListItem thisItem = null;
      if (!CurrentCustomer.ApprovalCycle.IsNew)
      {
        var approvalCycleId = CurrentCustomer.ApprovalCycle.Identifier;
        string approvalCycleValue = approvalCycleId.ToString();

        thisItem = uxDropDownList_ApprovalCycle.Items.FindByValue(approvalCycleValue);

        if (thisItem == null)
        {
          uxDropDownList_ApprovalCycle.Items.Add(new ListItem(CurrentCustomer.ApprovalCycle.Name, CurrentCustomer.ApprovalCycle.Identifier.ToString()));
          uxDropDownList_ApprovalCycle.SelectedIndex = uxDropDownList_ApprovalCycle.Items.Count - 1;
        }
        else
        {
          thisItem.Selected = true;
        }

      }

      // Cleared so the purchasing lookup cannot reuse the match from the first list.
      thisItem = null;
      if (!CurrentCustomer.PurchasingApprovalCycle.IsNew)
      {
        var purchasingApprovalCycleId = CurrentCustomer.PurchasingApprovalCycle.Identifier;
        string purchasingApprovalCycleValue = purchasingApprovalCycleId.ToString();

        thisItem = uxDropDownList_PurchasingApprovalCycle.Items.FindByValue(purchasingApprovalCycleValue);

        if (thisItem == null)
        {
          uxDropDownList_PurchasingApprovalCycle.Items.Add(new ListItem(CurrentCustomer.PurchasingApprovalCycle.Name, CurrentCustomer.PurchasingApprovalCycle.Identifier.ToString()));
          uxDropDownList_PurchasingApprovalCycle.SelectedIndex = uxDropDownList_PurchasingApprovalCycle.Items.Count - 1;
        }
        else
        {
          thisItem.Selected = true;
        }
      }
    }

    /// <summary>
    /// Copies location, department, manager, address, groups, others to notify, company, companies,
    /// SLA and approval cycle. Names, contact details and logins are not copied.
    /// </summary>
    private void TransferProfileData()
    {
      CurrentCustomer.Location = SimilarProfile.Location;
      CurrentCustomer.Department = SimilarProfile.Department;
      CurrentCustomer.Manager = SimilarProfile.Manager;
      CurrentCustomer.Address1 = SimilarProfile.Address1;
      CurrentCustomer.Address2 = SimilarProfile.Address2;
      CurrentCustomer.Address3 = SimilarProfile.Address3;
      CurrentCustomer.City = SimilarProfile.City;
      CurrentCustomer.AddressState = SimilarProfile.AddressState;
      CurrentCustomer.PostalCode = SimilarProfile.PostalCode;
      CurrentCustomer.Country = SimilarProfile.Country;

      Group primaryGroup = null;

      // The primary group object is found inside the Groups collection by equality, so that same
      // instance can be removed from the copied collection below.
      if (!SimilarProfile.PrimaryGroup.IsNew)
      {
        foreach (Group currentGroup in SimilarProfile.Groups)
        {
          if (currentGroup == SimilarProfile.PrimaryGroup)
          {
            primaryGroup = currentGroup;
            CurrentCustomer.PrimaryGroup = currentGroup;
            break;
          }
        }
      }

      if (SimilarProfile.Groups.Count > 0)
      {
        // CurrentCustomer.Groups then holds only the non-primary memberships. LoadGroupsFromUI
        // adds the primary group back when the form is read.
        CurrentCustomer.Groups = SimilarProfile.Groups;

        // Remove the primary group from the list of associated groups.
        if (primaryGroup != null && CurrentCustomer.Groups.Contains(primaryGroup))
          CurrentCustomer.Groups.Remove(primaryGroup);
      }

      if (SimilarProfile.OtherCustomersToNotify.Count > 0)
      {
        CurrentCustomer.OtherCustomersToNotify = SimilarProfile.OtherCustomersToNotify;
      }

      if (SimilarProfile.OtherRepsToNotify.Count > 0)
      {
        CurrentCustomer.OtherRepsToNotify = SimilarProfile.OtherRepsToNotify;
      }

      if (!SimilarProfile.Company.IsNew)
      {
        // The company is rebuilt from its identifier with only the name marked for loading, which
        // is enough for txtCompany below.
        var companyLs = new CompanyLoadSpan(false);
        companyLs.Name.Load = true;
        CurrentCustomer.Company = new Company(SimilarProfile.Company.Identifier, companyLs);
      }

      if (SysConfig.Global.UseMultiLevelCompanies
        && SimilarProfile.Companies.Count > 0)
      {
        // The company viewer was already built in Page_Load before this ran, so it is given a new
        // customer, the primary company and the copied company list.
        CurrentCustomer.Companies = SimilarProfile.Companies;

        // Because the Customer Company Viewer already exists, we need to update after assigning the Customer's companies.
        uxCustomerCompanyViewer.Customer = new Customer(CurrentCustomer.Identifier, CurrentCustomer.LoadSpan);
        uxCustomerCompanyViewer.Customer.Company = new Company(CurrentCustomer.Company.Identifier, CurrentCustomer.LoadSpan.Company);
        uxCustomerCompanyViewer.CurrentCompanies = CurrentCustomer.Companies;
      }

      if (!SimilarProfile.ServiceLevelAgreement.IsNew)
      {
        // The SLA and approval cycle are rebuilt from their identifiers with only names loaded,
        // which SelectSLA and SelectApprovalCycle need when they append missing items.
        var slaLs = new ServiceLevelAgreementLoadSpan(false);
        slaLs.Name.Load = true;
        CurrentCustomer.ServiceLevelAgreement = new ServiceLevelAgreement(SimilarProfile.ServiceLevelAgreement.Identifier, slaLs);
      }
      if (!SimilarProfile.ApprovalCycle.IsNew)
      {
        var approvalCycleCriteria = new ApprovalCycleLoadSpan(false);
        approvalCycleCriteria.Name.Load = true;
        CurrentCustomer.ApprovalCycle = new ApprovalCycle(SimilarProfile.ApprovalCycle.Identifier, approvalCycleCriteria);
      }

      // New customers never pass through LoadUIFromDataBase, so the copied values must be written
      // into the controls here.
      txtLocation.Text = CurrentCustomer.Location;
      txtDepartment.Text = CurrentCustomer.Department;
      txtManager.Text = CurrentCustomer.Manager;
      txtAddress1.Text = CurrentCustomer.Address1;
      txtAddress2.Text = CurrentCustomer.Address2;
      txtAddress3.Text = CurrentCustomer.Address3;
      txtCity.Text = CurrentCustomer.City;
      txtState.Text = CurrentCustomer.AddressState;
      txtZIPCode.Text = CurrentCustomer.PostalCode;
      txtCountry.Text = CurrentCustomer.Country;
      // These boxes show the new record's own values, because the purchasing flags are not copied
      // from the source.
      uxCheckBox_IsVendor.Checked = CurrentCustomer.IsVendor;
      uxCheckBox_PurchaseSubmit.Checked = CurrentCustomer.AllowedToSubmitPurchase;
      uxCheckBox_VendorSelect.Checked = CurrentCustomer.AllowedToSelectVendor;
      uxCheckBox_RateEdit.Checked = CurrentCustomer.AllowedToEditRate;
      uxCheckBox_ShowServiceCost.Checked = CurrentCustomer.CanViewServiceCost;
      txtCompany.Text = CurrentCustomer.Company.Name;
      txtCompanyID.Value = CurrentCustomer.Company.Identifier.ToString();
      SelectSLA();
      SelectApprovalCycle();

      if (SysConfig.Global.UseMultiLevelCompanies && SimilarProfile.Companies.Count > 0)
      {
        // If using multiple companies, we need to determine the company count has changed accounting for any possible duplicates or removals.
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "setCompaniesCountChanged", String.Format("$('#{0}').val('true');", uxHiddenField_CompaniesCountChanged.ClientID), true);
      }
    }
    #endregion

    #region Load From UI Methods

    private void LoadCustomerFromUI()
    {
      // Because everything that the user changes in at least the current view
      // needs to be maintained, load everything from the UI.
      CurrentCustomer.Address1 = txtAddress1.Text;
      // Every posted field is copied so that edits survive any postback, not only Save.
      CurrentCustomer.Address2 = txtAddress2.Text;
      CurrentCustomer.Address3 = txtAddress3.Text;
      CurrentCustomer.AddressState = txtState.Text;
      CurrentCustomer.AllowedToViewAssociatedGroupsIncidents = cbCanViewGroupIncidents.Checked;
      CurrentCustomer.AllowedToViewCompanyIncidents = cbCanViewCompanyIncidents.Checked;
      CurrentCustomer.AllowedToViewDepartmentIncidents = cbCanViewDeptIncidents.Checked;
      CurrentCustomer.AllowedToViewLocationIncidents = cbCanViewLocIncidents.Checked;
      CurrentCustomer.ApprovedToAccessEUD = cbIsApproved.Checked;
      CurrentCustomer.Cellular = txtCellular.Text;
      CurrentCustomer.City = txtCity.Text;
      CurrentCustomer.Comments = txtComments.Text;
      CurrentCustomer.Country = txtCountry.Text;
      CurrentCustomer.Department = txtDepartment.Text;
      CurrentCustomer.IsVendor = uxCheckBox_IsVendor.Checked;
      CurrentCustomer.AllowedToSubmitPurchase = uxCheckBox_PurchaseSubmit.Checked;
      CurrentCustomer.AllowedToSelectVendor = uxCheckBox_VendorSelect.Checked;
      CurrentCustomer.AllowedToEditRate = uxCheckBox_RateEdit.Checked;
      CurrentCustomer.CanViewServiceCost = uxCheckBox_ShowServiceCost.Checked;
      CurrentCustomer.EmailAddress = txtEmail.Text;
      CurrentCustomer.Fax = txtFax.Text;
      CurrentCustomer.FirstName = txtFirstName.Text;
      CurrentCustomer.LastName = txtLastName.Text;
      CurrentCustomer.Location = txtLocation.Text;
      CurrentCustomer.Login = txtUserName.Text;
      CurrentCustomer.Manager = txtManager.Text;
      CurrentCustomer.Phone = txtPhone.Text;
      CurrentCustomer.PostalCode = txtZIPCode.Text;
      CurrentCustomer.SecondaryLogin = txtUserName2.Text;
      CurrentCustomer.Title = txtTitle.Text;
      CurrentCustomer.CustomerID = txtCustomerNumber.Text;
      // GetIntFieldValue turns an empty primary group field into 0.
      CurrentCustomer.PrimaryGroup = new Group(GetIntFieldValue(tbGroupPrimaryId));
      // Int32.Parse throws on an empty or non-numeric value, unlike GetIntFieldValue.
      CurrentCustomer.CostCenter = new CostCenter(Int32.Parse(uxHiddenField_CostCenterId.Value));
      CurrentCustomer.JobFunction = new JobFunction(Int32.Parse(uxHiddenField_JobFunctionId.Value));
      CurrentCustomer.AvatarImage = new UserAvatarImage(Int32.Parse(uxHiddenField_AvatarImageId.Value));
      // The selector text is set from the new identifier-only objects.
      uxCostCenterSelect.CostCenterText = CurrentCustomer.CostCenter.Name;
      uxCostCenterSelect.JobFunctionText = CurrentCustomer.JobFunction.Name;

      var additionalEmailAddresses = String.Empty;
      var firstItem = false;
      foreach (RadListBoxItem item in uxRadListBox_AdditionalEmailAddresses.Items)
      {
        if (firstItem)
          additionalEmailAddresses += ",";
        additionalEmailAddresses += item.Text;
        firstItem = true;
      }
      CurrentCustomer.AdditionalEmailAddresses = additionalEmailAddresses;

      if (txtPasswordDisplay.Text != string.Empty)
      {
        // Only a non-empty box replaces the stored value. The text is trimmed and hashed with MD5
        // through FormsAuthentication, and an empty box keeps the existing hash.
        CurrentCustomer.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPasswordDisplay.Text.Trim(), "md5");
      }

      if (CurrentCustomer.IsNew)
      {
        // Only new records take their source from the form. Saved records keep the source they
        // were loaded with.
        CurrentCustomer.Source = (CustomerSource)GetIntFieldValue(txtDataSource);
      }
      else
      {
        Page.Title = "Customer Profile for " + CurrentCustomer.DisplayName;
      }

      if (txtGUID.Value.Length > 0)
      {
        // The Guid constructor accepts both the plain form and the braced "B" form written below.
        CurrentCustomer.Guid = new Guid(txtGUID.Value);
      }
      else
      {
        CurrentCustomer.Guid = Guid.NewGuid();
        // The "B" format writes the Guid inside braces.
        txtGUID.Value = CurrentCustomer.Guid.ToString("B");
      }

      // The company is rebuilt from txtCompanyID alone, and 0 means no company.
      CurrentCustomer.Company = new Company(GetIntFieldValue(txtCompanyID));
      txtCompany.Text = CurrentCustomer.Company.DisplayName;

      // The condition reduces to "saved, or a real SLA chosen". A new customer with "None" keeps
      // its default SLA, while a saved customer with "None" gets an SLA with identifier 0.
      if (!CurrentCustomer.IsNew || (CurrentCustomer.IsNew && lstSLAType.SelectedValue != "0"))
        CurrentCustomer.ServiceLevelAgreement = new ServiceLevelAgreement(Int32.Parse(lstSLAType.SelectedValue));

      if (SysConfig.Incident.Approvals.Enabled)
      {
        var approvalCycleCriteria = new ApprovalCycleLoadSpan(false);
        approvalCycleCriteria.Name.Load = true;
        
        // A selected value above 0 is fetched with only its name loaded. "None" (0) gives an empty
        // ApprovalCycle.
        if (Int32.Parse(uxDropDownList_ApprovalCycle.SelectedValue) > 0)
          CurrentCustomer.ApprovalCycle = ApprovalCycleService.Get(Int32.Parse(uxDropDownList_ApprovalCycle.SelectedValue), approvalCycleCriteria);
        else
          CurrentCustomer.ApprovalCycle = new ApprovalCycle();


        if (SysConfig.Global.UsePurchasing)
        {
          if (Int32.Parse(uxDropDownList_PurchasingApprovalCycle.SelectedValue) > 0)
            CurrentCustomer.PurchasingApprovalCycle = ApprovalCycleService.Get(Int32.Parse(uxDropDownList_PurchasingApprovalCycle.SelectedValue), approvalCycleCriteria);
          else
            CurrentCustomer.PurchasingApprovalCycle = new ApprovalCycle();
        }
      }

      // Must run before LoadCollectionPropertiesFromUI, because it selects items in lbMembership
      // that LoadGroupsFromUI then reads.
      ApplyCompanyGroups();

      LoadCollectionPropertiesFromUI();
    }

    public bool ThumbnailCallback()
    {
      // Passed as the abort callback to GetThumbnailImage in uxButton_SaveImage_Click. It returns
      // true on every call.
      return true;
    }


    protected void LoadCollectionPropertiesFromUI()
    {
      // Builds the membership list from the primary group field and the items selected in
      // lbMembership.
      GroupCollection groups = LoadGroupsFromUI();
      if (groups.Count > 0)
      {
        CurrentCustomer.Groups = groups;
      }
      else
      {
        // A new customer with no selected groups keeps the groups it already has, for example
        // those copied by TransferProfileData. A saved customer is cleared to the empty list.
        if (!CurrentCustomer.IsNew)
        {
          CurrentCustomer.Groups = groups;
        }
      }
    }
    #endregion

    #region Load From DB Methods

    private void LoadUIFromConfig()
    {
      if (!SysConfig.Global.OthersToNotifyEnabled)
      {
        // Tab 7 holds others to notify and tab 8 holds assets. Both hide with their page views
        // when the feature is off.
        uxPageView_OTN.Visible = uxRadTabStrip.Tabs[7].Visible = false;
      }
      if (!SysConfig.Asset.Enabled)
      {
        uxPageView_Assets.Visible = uxRadTabStrip.Tabs[8].Visible = false;
      }
      if (!CurrentCustomer.IsNew)
      {
        // Only saved customers have stored passwords and permissions worth limiting.
        LimitFieldEditability();
      }
    }

    private void LoadGroups()
    {
      // Rebuilds all three group lists on every request. Groups tied to the customer's companies
      // are marked with " *" in the lists.
      var ls = new GroupLoadSpan(true);

      GroupCollection companyGroups = new GroupCollection();

      // Multi-level mode merges the groups of every company currently listed in the company
      // viewer. Otherwise only the single company's groups count.
      if (SysConfig.Global.UseMultiLevelCompanies)
      {
        foreach (var currentCompany in uxCustomerCompanyViewer.CurrentCompanies)
        {
          companyGroups.Merge(currentCompany.Groups);
        }
      }
      else
      {
        companyGroups.Merge(CurrentCustomer.Company.Groups);
      }

      // lbMembership is rebound to every customer group. Its selected items are what
      // LoadGroupsFromUI reads back as memberships.
      var allGroups = GroupCollectionService.GetCustomerGroups(ls);
      this.lbMembership.DataSource = allGroups;
      this.lbMembership.DataTextField = "Name";
      this.lbMembership.DataValueField = "Identifier";
      this.lbMembership.DataBind();

      // Both display lists are cleared, including the items that LoadGroupsFromUI moved into them
      // earlier in this postback.
      this.lbMembershipDisplay.Items.Clear();
      this.lbNoMembership.Items.Clear();

      // The primary group is shown in its own field and left out of both lists below.
      tbGroupPrimary.Text = CurrentCustomer.PrimaryGroup.Name;
      tbGroupPrimaryId.Text = CurrentCustomer.PrimaryGroup.Identifier.ToString();

      if (companyGroups.Contains(CurrentCustomer.PrimaryGroup))
        tbGroupPrimary.Text += " *";

      this.LoadMembershipGroupList(companyGroups, lbMembershipDisplay);
      this.LoadNoMembershipGroupList(allGroups, companyGroups, lbNoMembership);
    }

    /// <summary>
    /// Loads the membership group list.
    /// </summary>
    /// <param name="companyGroups">The company groups.</param>
    /// <param name="listToFill">The list to fill.</param>
    protected void LoadMembershipGroupList(GroupCollection companyGroups, ListBox listToFill)
    {
      // Lists the customer's groups except the primary group, adding " *" to those that belong to
      // the companies. For example, a company group named Sales shows as "Sales *".
      foreach (Group currentGroup in CurrentCustomer.Groups)
      {
        if (currentGroup != CurrentCustomer.PrimaryGroup)
        {
          if (companyGroups.Contains(currentGroup))
          {
            listToFill.Items.Add(new ListItem(currentGroup.Name + " *", currentGroup.Identifier.ToString()));
          }
          else
          {
            listToFill.Items.Add(new ListItem(currentGroup.Name, currentGroup.Identifier.ToString()));
          }
        }
      }
    }

    /// <summary>
    /// Loads the no membership group list.
    /// </summary>
    /// <param name="allGroups">All groups.</param>
    /// <param name="companyGroups">The company groups.</param>
    /// <param name="listToFill">The list to fill.</param>
    protected void LoadNoMembershipGroupList(GroupCollection allGroups, GroupCollection companyGroups, ListBox listToFill)
    {
      // Lists every group that the customer neither belongs to nor has as primary, using the same
      // " *" marking.
      foreach (Group currentGroup in allGroups)
      {
        if (!CurrentCustomer.Groups.Contains(currentGroup) && currentGroup != CurrentCustomer.PrimaryGroup)
        {
          if (companyGroups.Contains(currentGroup))
          {
            listToFill.Items.Add(new ListItem(currentGroup.Name + " *", currentGroup.Identifier.ToString()));
          }
          else
          {
            listToFill.Items.Add(new ListItem(currentGroup.Name, currentGroup.Identifier.ToString()));
          }
        }
      }
    }

    /// <summary>
    /// Applies the company groups.
    /// </summary>
    private void ApplyCompanyGroups()
    {
      // bool.Parse throws unless the hidden field holds true or false, in any letter case.
      bool applyGroups = bool.Parse(txtApplyGroups.Value);

      // In single-company mode this runs only when the company's load span state is Loaded.
      if (SysConfig.Global.UseMultiLevelCompanies || CurrentCustomer.Company.LoadSpan.State == LoadSpanState.Loaded)
      {
        if (applyGroups)
        {
          GroupLoadSpan loadSpan = new GroupLoadSpan(false);
          loadSpan.Name.Load = true;

          GroupCollection uiCompanyGroups = new GroupCollection();

          if (SysConfig.Global.UseMultiLevelCompanies)
          {
            foreach (var currentCompany in uxCustomerCompanyViewer.CurrentCompanies)
            {
              uiCompanyGroups.Merge(currentCompany.Groups);
            }
          }
          else if (!CurrentCustomer.Company.IsNew)
          {
            // A single saved company has its groups fetched with names loaded. With no company the
            // set stays empty and nothing is selected.
            uiCompanyGroups = GroupCollectionService.GetGroupsForMember(CurrentCustomer.Company, loadSpan);
          }

          if (uiCompanyGroups.Count > 0)
          {
            foreach (Group selectedGroup in uiCompanyGroups)
            {
              // Company groups are only added to the selection. Groups the user already chose stay
              // selected.
              ListItem item = lbMembership.Items.FindByValue(selectedGroup.Identifier.ToString());
              if (item != null)
              {
                item.Selected = true;
              }
            }
          }

          // Reset to false so that company groups are applied once per request that sets the flag,
          // not on every later postback.
          txtApplyGroups.Value = bool.FalseString.ToLower();
        }
      }
    }

    private void DisableSyncedFields()
    {
      // Disable these fields based on the customer source.
      bool disableAll = false;
      bool disableEud = false;
      bool disableLdap = false;
      bool disableRDB = false;

      if (CurrentCustomer.Source == CustomerSource.ActiveDirectory)
        disableAll = true;
      else if (CurrentCustomer.Source == CustomerSource.RelationalDB)
        disableEud = true;
      else if (CurrentCustomer.Source == CustomerSource.LDAP)
        disableLdap = true;
      else if (CurrentCustomer.Source == CustomerSource.RelationalDB)
        disableRDB = true;

      // Disable or enable the fields now.
      if (disableAll)
      {
        lblUserName.Enabled = false;
        txtUserName.ReadOnly = true;
        DisableCustomerInfo(true);
      }
      else if (disableEud)
      {
        DisableCustomerInfo(true);
      }
      else if (disableLdap || disableRDB)
      {
        DisableSynchronizedFields(CurrentCustomer.Source);
      }
    }

    /// <summary>
    /// Disables the synchronized fields.
    /// </summary>
    /// <param name="customerSource">The customer source.</param>
    private void DisableSynchronizedFields(CustomerSource customerSource)
    {
      switch ((int)customerSource)
      {
        case CustomerSource.LDAP:

          // Nothing is locked while the LDAP sync definition is inactive.
          if (CurrentCustomer.LdapSyncSource.Active)
          {
            // Entries are separated by semicolons and each one is split on commas. The second part
            // names the target, so an entry is expected to contain a comma.
            string[] mappedColumns = CurrentCustomer.LdapSyncSource.MappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in mappedColumns)
            {
              var cols = item.Split(new char[] { ',' });
              var fieldId = 0;

              // A numeric target is a custom field identifier. For example "x,12" locks custom
              // field 12, while "x,LNAME" locks the last name field.
              if (Int32.TryParse(cols[1], out fieldId))
              {
                this.CustomerCustomFields.ToggleCustomField(fieldId, false);
              }
              else
              {
                DisableStandardSynchronizedFields(cols[1]);
              }
            }
          }
          break;
        case CustomerSource.RelationalDB:
          if (SysConfig.Directory.Syncronization.RDBSyncEnabled)
          {
            System.Collections.ArrayList arrRdbMappedColumns = null;
            // The relational source reads its mappings from system configuration rather than from
            // the customer's sync source.
            arrRdbMappedColumns = SysConfig.Directory.Syncronization.RDBColumData.ColumnList.MappedColumns.MappedCols;
            if (arrRdbMappedColumns != null)
            {
              for (int i = 0; i < arrRdbMappedColumns.Count; i++)
              {
                RdbMappedColumn rdbMappedColumnObj = (RdbMappedColumn)arrRdbMappedColumns[i];
                var fieldId = 0;

                // Same rule as for LDAP: a numeric destination is a custom field and anything else
                // is a standard field code.
                if (Int32.TryParse(rdbMappedColumnObj.DestinationColumn, out fieldId))
                {
                  this.CustomerCustomFields.ToggleCustomField(fieldId, false);
                }
                else
                {
                  DisableStandardSynchronizedFields(rdbMappedColumnObj.DestinationColumn);
                }
              }
            }
          }
          break;
      }
    }

    /// <summary>
    /// Disables the standard synchronized fields.
    /// </summary>
    /// <param name="mappedValue">The mapped value.</param>
    private void DisableStandardSynchronizedFields(string mappedValue)
    {
      // Unknown codes match no case and lock nothing.
      switch (mappedValue)
      {
        case "LNAME":
          this.lblLastName.Enabled = false;
          this.txtLastName.Enabled = false;
          break;
        case "FNAME":
          this.lblFirstName.Enabled = false;
          this.txtFirstName.Enabled = false;
          break;
        case "PHONE":
          this.lblPhone.Enabled = false;
          this.txtPhone.Enabled = false;
          break;
        case "FAX":
          this.lblFax.Enabled = false;
          this.txtFax.Enabled = false;
          break;
        case "CELLULAR":
          this.lblCellular.Enabled = false;
          this.txtCellular.Enabled = false;
          break;
        case "LOCATION":
          this.lblLocation.Enabled = false;
          this.txtLocation.Enabled = false;
          break;
        case "EMAIL":
          this.lblEmail.Enabled = false;
          this.txtEmail.Enabled = false;
          break;
        case "DEPT":
          this.lblDepartment.Enabled = false;
          this.txtDepartment.Enabled = false;
          break;
        case "LOGIN":
          this.lblUserName.Enabled = false;
          this.txtUserName.Enabled = false;
          break;
        case "ADDRESS":
        case "ADDRESS1":
        case "ADDRESS2":
        case "ADDRESS3":
          // All four address codes lock only the first address line.
          this.lblAddress1.Enabled = false;
          this.txtAddress1.Enabled = false;
          break;
        case "CITY":
          this.lblCity.Enabled = false;
          this.txtCity.Enabled = false;
          break;
        case "STATE":
          this.lblState.Enabled = false;
          this.txtState.Enabled = false;
          break;
        case "ZIP":
          this.lblZIP.Enabled = false;
          this.txtZIPCode.Enabled = false;
          break;
        case "COUNTRY":
          this.lblCountry.Enabled = false;
          this.txtCountry.Enabled = false;
          break;
        case "TITLE":
          this.lblTitle.Enabled = false;
          this.txtTitle.Enabled = false;
          break;
        case "MANAGER":
          this.lblManager.Enabled = false;
          this.txtManager.Enabled = false;
          break;
        case "COMPANY":
          this.lblCompany.Enabled = false;
          this.txtCompany.Enabled = false;
          // Also tells the company viewer that the customer is synchronized, as
          // DisableCustomerInfo does for a synced source.
          this.uxCustomerCompanyViewer.SynchronizedCustomer = true;
          break;
        case "CUSTOMER_NUMBER":
          this.lblCustomerNumber.Enabled = false;
          this.txtCustomerNumber.Enabled = false;
          break;
        case "GROUP":
          // The GROUP code disables both visible group lists. The PASSWORD code locks the password
          // through DisableEUDPassword.
          DisableGroupMemberships();
          break;
        case "PASSWORD":
          DisableEUDPassword();
          break;
      }
    }

    /// <summary>
    /// Loads the others to notify.
    /// </summary>
    private void LoadOthersToNotify()
    {
      // Only names, email and company name are requested for the company-level customer lists.
      var lsCust = new CustomerLoadSpan(false);
      lsCust.FirstName.Load = true;
      lsCust.LastName.Load = true;
      lsCust.EmailAddress.Load = true;
      lsCust.Company.Name.Load = true;

      var lsRep = new SupportRepresentativeLoadSpan(false);
      lsRep.FirstName.Load = true;
      lsRep.LastName.Load = true;
      lsRep.EmailAddress.Load = true;

      if (IsPostBack)
      {
        //we want to call the OtherCustomersToNotify control, since this would make it a nested customer control, we need to call the customer
        //that hold the OtherCustomersToNotify usercontrols
        if (this.uxOthersToNotify_Customer.ShowLocalMembersOnly)
        {
          // In local-members-only mode the control's current lists are kept and only the add and
          // remove links are configured.
          ConfigureOtnDisplay();
          return;
        }

        // The postback path rebuilds AllOTN from current selections plus company-level entries,
        // and the add and remove links are hidden here.
        uxOthersToNotify_Customer.ShowAddRemoveLinks = false;

        var allCustomerOtn = new CustomerCollection();
        // AllOTN starts from the current selections so that chosen entries stay in the full list
        // even when no company supplies them.
        allCustomerOtn.Merge(uxOthersToNotify_Customer.CurrentOTN);

        var allSupportRepOtn = new SupportRepresentativeCollection();

        allSupportRepOtn.Merge(uxOthersToNotify_Customer.CurrentRepsOTN);
        var customerOtn = new CustomerCollection();
        var supportRepOtn = new SupportRepresentativeCollection();

        if (SysConfig.Global.UseMultiLevelCompanies)
        {
          foreach (var currentCompany in uxCustomerCompanyViewer.CurrentCompanies)
          {
            // Each listed company adds its own others-to-notify customers and reps to the merged
            // lists.
            customerOtn = CustomerCollectionService.GetOthersToNotify(new Company(currentCompany.Identifier), lsCust);
            allCustomerOtn.Merge(customerOtn);

            supportRepOtn = SupportRepresentativeCollectionService.GetOthersToNotify(new Company(currentCompany.Identifier), lsRep);
            allSupportRepOtn.Merge(supportRepOtn);
          }
        }
        else if (!CurrentCustomer.Company.IsNew)
        {
          customerOtn = CustomerCollectionService.GetOthersToNotify(new Company(CurrentCustomer.Company.Identifier), lsCust);
          allCustomerOtn.Merge(customerOtn);

          supportRepOtn = SupportRepresentativeCollectionService.GetOthersToNotify(new Company(CurrentCustomer.Company.Identifier), lsRep);
          allSupportRepOtn.Merge(supportRepOtn);
        }


        uxOthersToNotify_Customer.AllOTN = allCustomerOtn;
        uxOthersToNotify_Customer.AllOTNReps = allSupportRepOtn;
      }
      else
      {
        // On first load the links follow the rep's rights, and the control starts from the stored
        // lists.
        ConfigureOtnDisplay();

        uxOthersToNotify_Customer.CurrentOTN = CurrentCustomer.OtherCustomersToNotify;
        uxOthersToNotify_Customer.CurrentRepsOTN = CurrentCustomer.OtherRepsToNotify;
      }
    }
    #endregion

    #region Disable Methods

    /// <summary>
    /// Contact, company and address fields become read-only and their labels are disabled. Login
    /// and custom fields are handled elsewhere.
    /// </summary>
    private void DisableCustomerInfo(bool fromSync)
    {
      this.lblFirstName.Enabled = false;
      this.txtFirstName.ReadOnly = true;
      this.lblLastName.Enabled = false;
      this.txtLastName.ReadOnly = true;
      this.lblPhone.Enabled = false;
      this.txtPhone.ReadOnly = true;
      this.lblFax.Enabled = false;
      this.txtFax.ReadOnly = true;
      this.lblCellular.Enabled = false;
      this.txtCellular.ReadOnly = true;
      this.lblEmail.Enabled = false;
      this.txtEmail.ReadOnly = true;
      this.lblCompany.Enabled = false;
      this.txtCompany.ReadOnly = true;
      this.selectCompany.NavigateUrl = "";
      this.selectCompany.CssClass = "clsNormalText";
      // A synced source only marks the company viewer as synchronized, while a permission lock
      // disables the viewer entirely.
      if (fromSync)
      {
        this.uxCustomerCompanyViewer.SynchronizedCustomer = true;
      }
      else
      {
        this.uxCustomerCompanyViewer.Enabled = false;
      }
      this.uxServiceContractViewer.Enabled = false;
      this.lblLocation.Enabled = false;
      this.txtLocation.ReadOnly = true;
      this.lblDepartment.Enabled = false;
      this.txtDepartment.ReadOnly = true;
      this.lblTitle.Enabled = false;
      this.txtTitle.ReadOnly = true;
      this.lblManager.Enabled = false;
      this.txtManager.ReadOnly = true;
      this.lblAddress1.Enabled = false;
      this.txtAddress1.ReadOnly = true;
      this.txtAddress2.ReadOnly = true;
      this.txtAddress3.ReadOnly = true;
      this.lblCity.Enabled = false;
      this.txtCity.ReadOnly = true;
      this.lblState.Enabled = false;
      this.txtState.ReadOnly = true;
      this.lblZIP.Enabled = false;
      this.txtZIPCode.ReadOnly = true;
      this.lblCountry.Enabled = false;
      this.txtCountry.ReadOnly = true;
    }

    private void DisableGroupMemberships()
    {
      this.lbNoMembership.Enabled = false;
      this.lbMembershipDisplay.Enabled = false;
    }

    private void DisableOthersToNotify()
    {
      this.uxOthersToNotify_Customer.ShowAddRemoveLinks = false;
    }

    private void DisableEUDOptions()
    {
      // These controls use Disabled rather than Enabled, the property that HTML server controls
      // use.
      this.lblIsApproved.Disabled = true;
      this.cbIsApproved.Disabled = true;
      this.lblCanViewCompanyIncidents.Disabled = true;
      this.cbCanViewCompanyIncidents.Disabled = true;
      this.lblCanViewDeptIncidents.Disabled = true;
      this.cbCanViewDeptIncidents.Disabled = true;
      this.lblCanViewLocIncidents.Disabled = true;
      this.cbCanViewLocIncidents.Disabled = true;
      this.lblCanViewGroupIncidents.Disabled = true;
      this.cbCanViewGroupIncidents.Disabled = true;
      // Locking EUD options also hides the purchase, vendor, rate and service cost rows.
      this.uxTableRow_PurchaseSubmit.Visible = this.uxTableRow_VendorSelect.Visible = this.uxTableRow_RateEdit.Visible = this.uxTableRow_ShowServiceCost.Visible = false;
    }

    private void DisableEUDPassword()
    {
      // There are two ways to prevent changing a password. 
      if (txtPasswordDisplay.Visible)
      {
        this.lblPassword.Enabled = false;
        this.txtPasswordDisplay.ReadOnly = true;
        // Takes the box out of password mode and makes it read-only.
        this.txtPasswordDisplay.TextMode = TextBoxMode.SingleLine;
      }
      else
      {
        this.hlResetPassword.Enabled = false;
      }
    }

    private void DisableCustomerProfile()
    {
      this.lblCustomerNumber.Enabled = false;
      this.txtCustomerNumber.ReadOnly = true;
      this.lblUserName.Enabled = false;
      this.txtUserName.ReadOnly = true;
      this.lblUserName2.Enabled = false;
      this.txtUserName2.ReadOnly = true;
      // Locks fields that DisableCustomerInfo leaves alone, then calls it and the group and notify
      // lockers.
      CustomerCustomFields.IsReadOnly = true;
      this.lblSLAType.Enabled = false;
      this.lstSLAType.Enabled = false;
      this.lblComments.Enabled = false;
      this.txtComments.ReadOnly = true;
      uxImageButton_CommentsSpellCheck.Visible = false;
      uxLabel_IsVendor.Enabled = false;
      uxCheckBox_IsVendor.Enabled = false;
      uxCheckBox_PurchaseSubmit.Enabled = false;
      uxCheckBox_VendorSelect.Enabled = false;
      uxRadListBox_AdditionalEmailAddresses.Enabled = false;
      uxLinkButton_AddEmailAddress.Visible = false;
      uxLinkButton_RemoveEmailAddress.Visible = false;

      DisableCustomerInfo(false);
      DisableGroupMemberships();
      DisableOthersToNotify();

      // The marker is appended only once, because this method can run more than once per request,
      // from InitExistingCustomer and from LimitFieldEditability.
      if (ifraAttachments.Attributes["src"].IndexOf("ReadOnly=True") == -1)
      {
        ifraAttachments.Attributes["src"] += "&ReadOnly=True";
      }

      if (SysConfig.Asset.Enabled)
      {
        this.uxAssetViewer.Enabled = false;
      }
      CustomerCustomFields.IsReadOnly = true;
      
      this.uxLabel_AssociatedConfigurationItem.Visible = true;
      this.uxLinkButton_AssociatedConfigurationItemSelect.Visible = false;
    }
    #endregion

    #region Custom Field Methods

    private void LoadCustomFields()
    {
      // Clears the controls first, because this runs on every request and again after a save.
      CustomerCustomFields.ClearCustomFields();

      CustomerCustomFields.UseBorder = false;
      CustomerCustomFields.AddCustomFields(CustomCollectionType.CUSTOMERS);
      CustomerCustomFields.LoadCustomFields(CurrentCustomer.Identifier.ToString(), CustomCollectionType.CUSTOMERS);

      // Tab 9 and its page view hide when no custom fields are defined for customers.
      if (CustomerCustomFields.GetFieldCount() == 0)
      {
        uxRadTabStrip.Tabs[9].Visible = false;
        uxPageView_CustomFields.Visible = false;
      }
    }
    #endregion

    #region Load SLA Combobox

    private void LoadSLATypes()
    {
      lstSLAType.DataTextField = "Name";
      lstSLAType.DataValueField = "Identifier";
      var slaFilter = new ServiceLevelAgreementLoadSpan(false);
      slaFilter.Name.Load = true;
      // Binds SLA names as text and identifiers as values.
      lstSLAType.DataSource = ServiceLevelAgreementCollectionService.Get(slaFilter, false);
      lstSLAType.DataBind();

      var item = new ListItem("None", "0");
      // "None" is inserted at index 0 after binding, with the value "0" that LoadCustomerFromUI
      // treats as no choice for new customers.
      lstSLAType.Items.Insert(0, item);
    }

    private void LoadApprovalCycles()
    {
      var filterLs = new ApprovalCycleLoadSpan(false);
      filterLs.Name.Load = true;
      
      // One fetched collection is bound to both the approval list and the purchasing approval
      // list.
      var approvalCycles = ApprovalCycleCollectionService.Get(filterLs);

      uxDropDownList_ApprovalCycle.DataTextField = "Name";
      uxDropDownList_ApprovalCycle.DataValueField = "Identifier";
      uxDropDownList_ApprovalCycle.DataSource = approvalCycles;
      uxDropDownList_ApprovalCycle.DataBind();
      
      var item = new ListItem("None", "0");
      uxDropDownList_ApprovalCycle.Items.Insert(0, item);

      if (SysConfig.Global.UsePurchasing)
      {
        uxDropDownList_PurchasingApprovalCycle.DataTextField = "Name";
        uxDropDownList_PurchasingApprovalCycle.DataValueField = "Identifier";
        uxDropDownList_PurchasingApprovalCycle.DataSource = approvalCycles;
        uxDropDownList_PurchasingApprovalCycle.DataBind();

        item = new ListItem("None", "0");
        uxDropDownList_PurchasingApprovalCycle.Items.Insert(0, item);
      }
    }
    #endregion
    #endregion

    #region Permissions Errors Methods

    /// <summary>
    /// Handles the permissions error.
    /// </summary>
    private void DenyPermission()
    {
      // The single-argument Redirect ends the response, so code after a call to this normally does
      // not run.
      Response.Redirect("~/ErrorPages/PermissionDenied.aspx");
    }
    #endregion

    #region Event Handlers

    protected void uxConfigurationItemSelect_ItemSelected(object sender, ConfigurationItemSelect.ConfigurationItemSelectEventArgs e)
    {
      // The hidden field carries the choice to btnSubmit_Click, which compares it with the saved
      // association.
      this.uxHiddenField_ConfigurationItemIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
      this.uxLinkButton_AssociatedConfigurationItem.Text = e.SelectedConfigurationItemName;
      uxLinkButton_AssociatedConfigurationItem.OnClientClick = String.Format("window.open('../ConfigurationItem/Default.aspx?ID={0}'); return false;", e.SelectedConfigurationItemIdentifier);
      
      // Closes the selection dialog on the client by the dialog's ID.
      ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "hideSelectionModal", String.Format("FenvoliaDialog.close('{0}');", this.uxFenvoliaDialog_SelectAssociatedConfigurationItem.ID), true);

      // Page_Load built the menus before this event ran, so they are rebuilt to reflect the new
      // association.
      InitMenus();
    }

    protected void uxButton_ClearSelectedConfigurationItem_Click(object sender, EventArgs e)
    {
      // Clear the selection.
      this.uxHiddenField_ConfigurationItemIdentifier.Value = "0";
      // The value 0 makes btnSubmit_Click drop the association without adding a new one.
      this.uxLinkButton_AssociatedConfigurationItem.Text = "";
      InitMenus();
    }

    /// <summary>
    /// Handles the Click event of the btnSubmit control.
    /// </summary>
    /// <param name="Source">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void btnSubmit_Click(System.Object Source, EventArgs e)
    {
      // Check permissions.
      bool newCustomer = false;
      bool newSLA = false;
      bool newCompanyRelationship = false;

      // Saved records need edit rights or EUD access rights. New records need create rights. Each
      // failure redirects and returns.
      if (!CurrentCustomer.IsNew)
      {
        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit) && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Change_EUD_Access))
        {
          DenyPermission();
          return;
        }
      }
      else
      {
        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
        {
          DenyPermission();
          return;
        }
        else
        {
          newCustomer = true;
        }
      }

      // When approvals are on and a saved customer's EUD access is off, the save stops if the
      // customer is an approver in any cycle, unless the client has already confirmed.
      if (SysConfig.Incident.Approvals.Enabled && !CurrentCustomer.IsNew
        && CurrentCustomer.LoadSpan.ApprovedToAccessEUD.State == LoadSpanState.Loaded
        && CurrentCustomer.ApprovedToAccessEUD == false)
      {
        var revokeAccessOk = false;
        // A missing or non-boolean value parses as false, which counts as not yet confirmed.
        bool.TryParse(uxHiddenField_IsEudAccesRevokeOk.Value, out revokeAccessOk);
        if (!revokeAccessOk)
        {
          var approvalSearchCriteria = new ApprovalCycleLoadSpan(false);
          approvalSearchCriteria.Approvers.Load = true;
          var allApprovalCycles = ApprovalCycleCollectionService.Get(approvalSearchCriteria);
          foreach (var cycle in allApprovalCycles)
          {
            foreach (var approver in cycle.Approvers)
            {
              // Customer approvers are compared with CurrentCustomer by equality.
              if (approver.Entity is Customer && ((approver.Entity as Customer) == CurrentCustomer))
              {
                // Registers the client confirmation and returns without saving. The confirmed
                // value is expected back in uxHiddenField_IsEudAccesRevokeOk on the next submit.
                ClientScript.RegisterStartupScript(this.GetType(), "EUDAprovalsWarning", "ConfirmRevokeEudAccess();", true);
                return;
              }
            }
          }
        }
      }

      // Check if the property is loaded and the SLA has changed
      if (CurrentCustomer.ServiceLevelAgreement.LoadSpan.State == LoadSpanState.Loaded)
      {
        // HandleSlaChange runs after the save only when the SLA's load span state is Loaded at
        // this point.
        newSLA = true;
      }

      //Check if the property is loaded and the CustomerCompany has changed
      if (CurrentCustomer.Company.LoadSpan.State == LoadSpanState.Loaded)
      {
        newCompanyRelationship = true;
      }

      // The notify lists, assets and service contracts live in their own controls, so they are
      // copied into the record just before saving.
      CurrentCustomer.OtherCustomersToNotify = uxOthersToNotify_Customer.CurrentOTN;
      CurrentCustomer.OtherRepsToNotify = uxOthersToNotify_Customer.CurrentRepsOTN;
      CurrentCustomer.Assets = this.uxAssetViewer.CurrentAssets;

      try
      {
        // A duplicate-entry failure anywhere in this block shows an alert and stops before the
        // follow-up steps below.
        CurrentCustomer.ServiceContracts = uxServiceContractViewer.CurrentServiceContracts;
        CurrentCustomer.ServiceContracts.LoadSpan.Name.Load = true;

        if (SysConfig.Global.UseMultiLevelCompanies)
        {
          CurrentCustomer.Companies = uxCustomerCompanyViewer.CurrentCompanies;
          // In multi-level mode the viewer's companies replace the record's, and the primary
          // company becomes the single company.
          CurrentCustomer.Company = new Company(uxCustomerCompanyViewer.PrimaryCompany.Identifier);
        }

        if (CurrentCustomer.Company.LoadSpan.State == LoadSpanState.Loaded ||
          CurrentCustomer.Companies.LoadSpan.State == LoadSpanState.Loaded)
        {
          newCompanyRelationship = true;
        }

        // Save Configuration Item Association
        var isDirectAssoc = false;

        // When a different item is chosen, the previously linked configuration item is saved first
        // with an empty customer, which releases the old link.
        if (!CurrentCustomer.AssociatedConfigurationItem.IsNew && CurrentCustomer.AssociatedConfigurationItem.Identifier.ToString() != this.uxHiddenField_ConfigurationItemIdentifier.Value)
        {
          // Set the currently associate confituration items association to be removed since it's association is being replaced.
          var previouslyAssociatedConfigurationItem = new ConfigurationItem(CurrentCustomer.AssociatedConfigurationItem.Identifier);
          previouslyAssociatedConfigurationItem.AssociatedCustomer = new Customer();
          ConfigurationItemService.Save(previouslyAssociatedConfigurationItem);
        }

        if (CurrentCustomer.AssociatedConfigurationItem.Identifier.ToString() != this.uxHiddenField_ConfigurationItemIdentifier.Value)
        {
          // A new link is made only for a non-zero choice, and it is written after the customer
          // save below.
          isDirectAssoc = this.uxHiddenField_ConfigurationItemIdentifier.Value != "0";
          CurrentCustomer.AssociatedConfigurationItem = new ConfigurationItem(Int32.Parse(this.uxHiddenField_ConfigurationItemIdentifier.Value));
        }

        // For a new customer, saving produces the identifier that the configuration item link and
        // the vendor product update need.
        CustomerService.Save(CurrentCustomer);
        if (isDirectAssoc)
        {
          var associatedConfigurationItem = new ConfigurationItem(CurrentCustomer.AssociatedConfigurationItem.Identifier);
          associatedConfigurationItem.AssociatedCustomer = new Customer(CurrentCustomer.Identifier);
          ConfigurationItemService.Save(associatedConfigurationItem);
        }

        if (newCustomer && uxPageView_VendorProducts.Visible)
        {
          // Vendor products entered before the first save are attached to the new identifier.
          uxVendorProductViewer.UpdatePreInsertVendorProducts(CurrentCustomer.Identifier, EntityTypes.Customer);
        }
      }
      catch (DuplicateEntryException ex)
      {
        // Apostrophes in the message are escaped as %27 and unescaped on the client, which keeps
        // the JavaScript string literal intact.
        Page.ClientScript.RegisterClientScriptBlock(GetType(), "duplicateEntryJS", ("<script language=\"JavaScript\">alert(unescape('" + ex.Message.Replace("'", "%27") + "'))</script>"));
        return;
      }

      // Because this page may be a popup, we need to keep track
      // of the ID on the client side so that it can be accessed
      // by pages serving as attributes (e.g., Asset.aspx).
      txtID.Value = CurrentCustomer.Identifier.ToString();

      if (newSLA)
      {
        // SLA and company follow-ups run only after a successful save, using the flags computed
        // before it.
        CustomerService.HandleSlaChange(CurrentCustomer);
      }

      if (newCompanyRelationship)
      {
        CustomerService.HandleCompanyChange(CurrentCustomer);
      }
      // Checks the licence limit after the save, so the count includes this customer.
      ValidateEudLicense();
      // Custom field values are saved under the record identifier, which for a new customer exists
      // only after the save.
      CustomerCustomFields.SubmitCustField(CurrentCustomer.Identifier.ToString(), CustomCollectionType.CUSTOMERS);

      // Reload history to ensure all changes show up.
      uxHistoryViewer.EntityIdentifier = CurrentCustomer.Identifier;
      uxHistoryViewer.LoadHistory();
      if (newCustomer)
      {
        if (Request.QueryString["source"] != null)
        {
          if (Request.QueryString["source"] == "incident")
            Page.ClientScript.RegisterStartupScript(GetType(), "ImportCustomerProfile", "<script language=\"JavaScript\">ImportCustomerProfile();</script>");
        }
      }
      // Save and Close only closes the window. Otherwise the page state is refreshed below for
      // further editing.
      if (txtSaveAndClose.Value == "true")
      {
        Page.ClientScript.RegisterStartupScript(GetType(), "SaveAndCloseWindow", "<script language=\"JavaScript\">self.close();</script>");
      }
      else
      {
        Page.Title = "Customer Profile for " + CurrentCustomer.DisplayName;

        // Editability, custom fields and sync locks are reapplied, because the record may have
        // changed from new to saved.
        LimitFieldEditability();
        LoadCustomFields();
        DisableSyncedFields();

        // Reset the IsDirty flag for the UI control.
        txtIsCompanyDirty.Value = bool.FalseString;
        // Resets the client-side change flags to false after a successful save.
        uxHiddenField_CompaniesCountChanged.Value = bool.FalseString.ToLower();
        uxOthersToNotify_Customer.IsOthersToNotifyDirty = bool.FalseString;
        txtPreviousCompanyID.Value = txtCompanyID.Value;

        // Reinitialize the menus to ensure the buttons are available.
        InitMenus();

        // Enable the History page now that the Customer has been saved.
        uxRadTabStrip.Tabs[2].Visible = true;
        uxPageView_History.Visible = true;

        // Set the IsDirty flag for the CustomerAsset viewer.
        uxAssetViewer.AssetContainer = CurrentCustomer;
        // The company grid is refreshed so it shows the saved companies.
        uxCustomerCompanyViewer.RefreshGridView();
      }
    }

    protected void uxCustomerCompanyViewer_CompaniesCountChanged(object sender, CustomerCompanyViewer.CustomerCompanyViewerCountChangedEventArgs e)
    {
      // A change in the company list changes which others-to-notify and company groups apply, so
      // both are rebuilt.
      if (SysConfig.Global.OthersToNotifyEnabled)
      {
        this.LoadOthersToNotify();
        // Rebinding keeps the tabs and the OtherToNotify grid displayed correctly.
        this.uxOthersToNotify_Customer.BindGrid();
      }

      LoadGroups();

      // If using multiple companies, we need to determine the company count has changed accounting for any possible duplicates or removals.
      if (!e.IsDelete)
      {
        // Only additions or changes set the client flag. A deletion leaves it as it was.
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "setCompaniesCountChanged", String.Format("$('#{0}').val('true');", uxHiddenField_CompaniesCountChanged.ClientID), true);
      }
    }

    private void ValidateEudLicense()
    {
      // Does nothing unless EUD approval is ticked.
      if (!cbIsApproved.Checked)
        return;

      // A limit of 0 or less disables the check.
      if (!SysConfig.License.IsAssetManagementOnly
        && SysConfig.License.EudUsagePermitted
        && SysConfig.License.CustomerEudAccessLimit > 0)
      {
        var allCustomerEudAccess = CustomerCollectionService.GetCustomersByAccessToEUD(true, new CustomerLoadSpan(false));

        // Only warns. For example, with a limit of 50 and 51 approved customers after this save,
        // the alert shows, but the save already happened and is not reverted.
        if (allCustomerEudAccess.Count > SysConfig.License.CustomerEudAccessLimit)
        {
          Page.ClientScript.RegisterStartupScript(GetType(), "eudApprovalDeniedJS", "<script language=\"JavaScript\">alert(\"The limit on the number of customers approved to access the EUD has been reached.\");</script>");
        }
      }

    }

    /// <summary>
    /// Handles the Click event of the btnDelete control.
    /// </summary>
    /// <param name="Source">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void btnDelete_Click(System.Object Source, EventArgs e)
    {
      if (CurrentCustomer != null && !CurrentCustomer.IsNew)
      {
        // Only saved records are deleted, and the response then closes the window.
        CustomerService.Delete(CurrentCustomer);

        Response.Write("<script language=\"JavaScript\">window.close()</script>");
      }
    }
    #endregion

    #region Helper Methods

    /// <summary>
    /// Gets an integer field value.
    /// </summary>
    /// <param name="txtIntField">A Web control with an ID and Text attribute.</param>
    /// <returns>The integer value of a field.</returns>
    /// <remarks>This method is used to avoid having to set zero-length strings to zero.</remarks>
    private int GetIntFieldValue(Control txtIntField)
    {
      // Reads Text from a TextBox, or Value from either hidden field type. Any other control
      // leaves the string null.
      int retVal = 0;
      string strVal = null;

      if (txtIntField is TextBox)
      {
        strVal = (txtIntField as TextBox).Text;
      }
      else if (txtIntField is HtmlInputHidden)
      {
        strVal = (txtIntField as HtmlInputHidden).Value;
      }
      else if (txtIntField is HiddenField)
      {
        strVal = (txtIntField as HiddenField).Value;
      }

      // TryParse leaves 0 on failure, so "42" gives 42 while "", "abc" or null give 0.
      int.TryParse(strVal, out retVal);

      return retVal;
    }

    /// <summary>
    /// Handles whether the user can view the other notifications.
    /// </summary>
    private void ConfigureOtnDisplay()
    {
      // New records need create rights and saved records need edit rights for the add and remove
      // links.
      if (CurrentCustomer.IsNew)
      {
        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
        {
          uxOthersToNotify_Customer.ShowAddRemoveLinks = false;
        }
        else
        {
          uxOthersToNotify_Customer.ShowAddRemoveLinks = true;
        }
      }
      else
      {
        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
        {
          uxOthersToNotify_Customer.ShowAddRemoveLinks = false;
        }
        else
        {
          uxOthersToNotify_Customer.ShowAddRemoveLinks = true;
        }
      }
    }

    private GroupCollection LoadGroupsFromUI()
    {
      Group currentGroup = null;
      // Each selected group is rebuilt from its identifier with type and name marked for loading.
      GroupLoadSpan loadSpan = new GroupLoadSpan(false);

      loadSpan.GroupType.Load = true;
      loadSpan.Name.Load = true;

      GroupCollection membershipGroups = new GroupCollection();

      // The primary group comes first in the collection, followed by the selected groups.
      if (!CurrentCustomer.PrimaryGroup.IsNew)
        membershipGroups.Add(CurrentCustomer.PrimaryGroup);
      foreach (ListItem group in lbMembership.Items)
      {
        if (group.Selected)
        {
          // The name is taken from the list item's text.
          currentGroup = new Group(Int32.Parse(group.Value), loadSpan);
          currentGroup.Name = group.Text;
          membershipGroups.Add(currentGroup);
          // The same ListItem objects move into the display lists. LoadGroups later clears and
          // rebuilds both lists in Page_Load.
          lbMembershipDisplay.Items.Add(group);
        }
        else
        {
          lbNoMembership.Items.Add(group);
        }
      }
      //clear the selection in the membership display list
      foreach (ListItem group in lbMembershipDisplay.Items)
      {
        // Moved items still carry Selected=true from lbMembership, so the display list selection
        // is cleared here.
        group.Selected = false;
      }
      return membershipGroups;
    }

    /// <summary>
    /// Displays the password text box.
    /// </summary>
    private void DisplayPasswordTextBox()
    {
      // The password can be typed in, the reset link is hidden and the label is enabled.
      this.txtPasswordDisplay.Visible = true;
      this.hlResetPassword.Visible = false;
      this.lblPassword.Enabled = true;
    }

    /// <summary>
    /// Displays the password reset link.
    /// </summary>
    private void DisplayPasswordLink()
    {
      this.txtPasswordDisplay.Visible = false;
      this.hlResetPassword.Visible = true;
      // The link runs the client password dialog for this customer's identifier. Without password
      // rights it shows but is disabled.
      this.hlResetPassword.NavigateUrl = "javascript:ShowPasswordDialog('" + CurrentCustomer.Identifier.ToString() + "');";
      if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Change_EUD_Password))
      {
        this.hlResetPassword.Enabled = false;
      }
    }

    /// <summary>
    /// Sets field editability.
    /// </summary>
    private void LimitFieldEditability()
    {
      // Disable the password editing box if there is already a password
      // and the user is not a manager.
      if ((CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Change_EUD_Password) &&
          !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)) ||
          CurrentCustomer.Password != string.Empty)
      {
        // A stored password, or password rights without edit rights, switch the page to the reset
        // link instead of the box.
        DisplayPasswordLink();
      }

      // Disable the password reset if the user doesn't have permission.
      if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Change_EUD_Password) ||
           CurrentCustomer.PendingDeletion)
      {
        DisableEUDPassword();
      }

      // Disable the password reset if the customer is directly from AD.
      if (CurrentCustomer.Source == CustomerSource.ActiveDirectory &&
        CurrentCustomer.ADSyncSource.Active)
      {
        // Customers from an active Active Directory source cannot have their password changed
        // here.
        DisableEUDPassword();
      }

      // Disable the EUD fields if the user doesn't have permission.
      if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Change_EUD_Access) ||
       CurrentCustomer.PendingDeletion)
      {
        DisableEUDOptions();
      }
      // Disable the whole profile if no profile create or edit rights are available.
      if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)
          || CurrentCustomer.PendingDeletion)
      {
        DisableCustomerProfile();
      }
    }

    #region Initialize Menus

    private void InitMenus()
    {
      // Cleared first, because menus are rebuilt several times per request by Page_Load,
      // btnSubmit_Click and the configuration item handlers.
      uxRadMenu.Items.Clear();

      InitSelectionMenu();
      InitNewMenu();

      // The Find menu needs a saved record or a postback.
      if (IsPostBack || !CurrentCustomer.IsNew)
      {
        InitFindMenu();
      }
    }

    private void InitSelectionMenu()
    {
      var text = "Selection";
      var menuClientId = uxRadMenu.ClientID;
      var selectionMenu = new FenvoliaRadMenuItem(text);

      // Save items follow the same rights that btnSubmit_Click accepts for saved records. New
      // records always get them, and the create-rights check then happens on submit.
      if (CurrentCustomer.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)
        || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Change_EUD_Access))
      {
        selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save", "javascript:handleSubmit();", text, menuClientId));
        divSaveButton.Visible = true;
        selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save and Close Window", "javascript:saveAndClose()", text, menuClientId));
        divSaveAndCloseButton.Visible = true;
      }
      else
      {
        divSaveButton.Visible = false;
        divSaveAndCloseButton.Visible = false;
      }

      if (!CurrentCustomer.IsNew)
      {
        // Delete needs its own permission. Print is offered for every saved record.
        if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Delete))
        {
          selectionMenu.Items.Add(new FenvoliaRadMenuItem("Delete", "javascript:cSupport.doDelete();", text, menuClientId));
        }

        selectionMenu.Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:cSupport.openPrintWindow();", text, menuClientId));
        divPrintButton.Visible = true;
      }

      // Add a separator if selections were ever added.
      if (selectionMenu.Items.Count > 0)
        selectionMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());

      selectionMenu.Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", text, menuClientId));

      uxRadMenu.Items.Add(selectionMenu);

    }

    private void InitNewMenu()
    {
      var text = "New";
      var menuClientId = uxRadMenu.ClientID;
      var newMenu = new FenvoliaRadMenuItem(text);

      // Add per-permission selections.
      if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
      {
        newMenu.Items.Add(
          new FenvoliaRadMenuItem("Customer...", "javascript:cSupport.openWindow('default.aspx', '795', '558', '', false, false, true, false, false, false, true)", text, menuClientId));
        newMenu.Items.Add(
          new FenvoliaRadMenuItem("Customer Similar Profile...", "javascript:CreateNewSimilarProfile()", text, menuClientId));
        divNewCustomerButton.Visible = true;
      }

      if (!SysConfig.License.IsAssetManagementOnly)
      {
        if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
        {
          // Saved customers pass their identifier to the new incident page. New ones open it with
          // no customer.
          String path = "";
          if (!CurrentCustomer.IsNew)
          {
            path = "?CustomerID=" + CurrentCustomer.Identifier.ToString();
          }
          newMenu.Items.Add(
            new FenvoliaRadMenuItem("Incident...", "javascript:window.open('../Incident/default.aspx" + path + "')", text, menuClientId));
        }
      }

      if (SysConfig.Global.UseChangeManagement)
      {
        if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New))
        {
          String path = "";
          if (!CurrentCustomer.IsNew)
          {
            path = "?CustomerID=" + CurrentCustomer.Identifier.ToString();
          }
          newMenu.Items.Add(
            new FenvoliaRadMenuItem("Change...", "javascript:window.open('../Change/default.aspx" + path + "')", text, menuClientId));
        }
      }

      FenvoliaRadMenuItem sendEmailItem = new FenvoliaRadMenuItem("Correspondence...",
        "javascript:sendEmail()", text, menuClientId);
      // Correspondence is always listed but is disabled, and its button hidden, until the customer
      // is saved.
      if (CurrentCustomer.IsNew)
      {
        sendEmailItem.Enabled = false;
        divSendCorrespondenceButton.Visible = false;
      }
      else
      {
        sendEmailItem.Enabled = true;
        divSendCorrespondenceButton.Visible = true;
      }
      newMenu.Items.Add(sendEmailItem);

      if (!SysConfig.License.IsAssetManagementOnly && SysConfig.Survey.Enabled)
      {
        divSendSurveyButton.Visible = true;
        // The survey item and button follow the same rule as correspondence, but only when surveys
        // are enabled.
        var isDisabled = new FenvoliaRadMenuItem("Survey...", "javascript:showSurveySelectionDialog()", text, menuClientId);
        if (CurrentCustomer.IsNew)
        {
          isDisabled.Enabled = false;
          divSendSurveyButton.Visible = false;
        }
        else
        {
          isDisabled.Enabled = true;
          divSendSurveyButton.Visible = true;
        }

        newMenu.Items.Add(isDisabled);
      }

      if (!SysConfig.License.IsAssetManagementOnly && SysConfig.Global.UseServiceContracts
        && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_All))
      {
        String path = "";
        if (!CurrentCustomer.IsNew)
        {
          path = "?CustomerID=" + CurrentCustomer.Identifier.ToString();
        }
        newMenu.Items.Add(
          new FenvoliaRadMenuItem("Service Contract...", "javascript:window.open('../ServiceContract/default.aspx" + path + "')", text, menuClientId));
      }

      if (SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Edit))
      {
        var ciMenu = new FenvoliaRadMenuItem("Associated Configuration Item...", String.Format("javascript:window.open('../ConfigurationItem/default.aspx?CustomerID={0}')", CurrentCustomer.Identifier), text, menuClientId);
        // A configuration item can be created from here only for a saved customer that has no
        // associated item yet.
        ciMenu.Enabled = !CurrentCustomer.IsNew && CurrentCustomer.AssociatedConfigurationItem.IsNew;
        newMenu.Items.Add(ciMenu);
      }

      // Company selection.
      if (!CurrentCustomer.Company.IsNew)
      {
        divViewCompanyRecordButton.Visible = true;
      }
      else
      {
        divViewCompanyRecordButton.Visible = false;
      }

      if (newMenu.Items.Count > 0)
        uxRadMenu.Items.Add(newMenu);
    }

    private void InitFindMenu()
    {
      var text = "Find";
      var menuClientId = uxRadMenu.ClientID;
      var findMenu = new FenvoliaRadMenuItem(text);

      // Incident searches are left out under asset-management-only licences.
      if (!SysConfig.License.IsAssetManagementOnly)
      {
        var incidentsMenu = new FenvoliaRadMenuItem("Incidents");

        incidentsMenu.Items.Add(GetFindIncidentsSubMenu(IncidentStatusTypes.Open, text, menuClientId));
        incidentsMenu.Items.Add(GetFindIncidentsSubMenu(IncidentStatusTypes.Closed, text, menuClientId));
        incidentsMenu.Items.Add(GetFindAllIncidentsSubMenu(text, menuClientId));

        findMenu.Items.Add(incidentsMenu);
      }

      if (SysConfig.Global.UseChangeManagement)
      {
        var changesMenu = new FenvoliaRadMenuItem("Changes");

        changesMenu.Items.Add(GetFindChangeSubMenu(ChangeStatusTypes.Open, text, menuClientId));
        changesMenu.Items.Add(GetFindChangeSubMenu(ChangeStatusTypes.Closed, text, menuClientId));
        changesMenu.Items.Add(GetFindAllChangeSubMenu(text, menuClientId));

        findMenu.Items.Add(changesMenu);
      }

      if (SysConfig.Asset.Enabled)
      {
        findMenu.Items.Add(new FenvoliaRadMenuItem("Assets for Customer...",
            "javascript:viewAssetsForCustomer();", text, menuClientId));
      }

      findMenu.Items.Add(new FenvoliaRadMenuItem("Correspondence for Customer...",
        "javascript:viewCorrespondenceForCustomer();", text, menuClientId));

      findMenu.Items.Add(new FenvoliaRadMenuItem("View Company...",
        "javascript:viewCompanyRecord()", text, menuClientId));

      uxRadMenu.Items.Add(findMenu);
    }

    private FenvoliaRadMenuItem GetFindIncidentsSubMenu(IncidentStatusTypes statusType, string rootText, string menuClientId)
    {
      // The submenu passes the numeric enum value as the status, while the display name is the
      // enum name.
      return GetFindIncidentsSubMenu(statusType.ToString(), ((int)statusType).ToString(), rootText, menuClientId);
    }

    private FenvoliaRadMenuItem GetFindAllIncidentsSubMenu(string rootText, string menuClientId)
    {
      // "ALL" is passed in place of a numeric status.
      return GetFindIncidentsSubMenu("All", "ALL", rootText, menuClientId);
    }

    private FenvoliaRadMenuItem GetFindIncidentsSubMenu(string displayName, string status, string rootText, string menuClientId)
    {
      var menu = new FenvoliaRadMenuItem(displayName + " Incidents");

      // View incidents for the customer.
      menu.Items.Add(new FenvoliaRadMenuItem("For Customer...",
          "javascript:viewIncidentsForCustomer('BY_CUSTOMER', '" + status + "');",
          rootText, menuClientId));

      // Company, location and department searches are offered only when those text boxes hold
      // text, so InitMenus must run after the form is filled.
      if (txtCompany.Text != string.Empty)
      {
        menu.Items.Add(new FenvoliaRadMenuItem("For Company...",
          "javascript:viewIncidentsForCustomer('BY_COMPANY', '" + status + "');",
          rootText, menuClientId));
      }

      if (txtLocation.Text != string.Empty)
      {
        menu.Items.Add(new FenvoliaRadMenuItem("For Location...",
          "javascript:viewIncidentsForCustomer('BY_LOCATION', '" + status + "');",
          rootText, menuClientId));
      }

      if (txtDepartment.Text != string.Empty)
      {
        menu.Items.Add(new FenvoliaRadMenuItem("For Department...",
          "javascript:viewIncidentsForCustomer('BY_DEPARTMENT', '" + status + "');",
          rootText, menuClientId));
      }

      return menu;
    }

    private FenvoliaRadMenuItem GetFindChangeSubMenu(ChangeStatusTypes statusType, string rootText, string menuClientId)
    {
      // Same scheme as the incident submenus: the numeric enum value is the status, with "ALL" for
      // every status.
      return GetFindChangeSubMenu(statusType.ToString(), ((int)statusType).ToString(), rootText, menuClientId);
    }

    private FenvoliaRadMenuItem GetFindAllChangeSubMenu(string rootText, string menuClientId)
    {
      return GetFindChangeSubMenu("All", "ALL", rootText, menuClientId);
    }

    private FenvoliaRadMenuItem GetFindChangeSubMenu(string displayName, string status, string rootText, string menuClientId)
    {
      var menu = new FenvoliaRadMenuItem(displayName + " Changes");

      // View changes for the customer.
      menu.Items.Add(new FenvoliaRadMenuItem("For Customer...",
          "javascript:viewChangesForCustomer('BY_CUSTOMER', '" + status + "');",
          rootText, menuClientId));

      // Same text-box rules as the incident submenu.
      if (txtCompany.Text != string.Empty)
      {
        menu.Items.Add(new FenvoliaRadMenuItem("For Company...",
          "javascript:viewChangesForCustomer('BY_COMPANY', '" + status + "');",
          rootText, menuClientId));
      }

      if (txtLocation.Text != string.Empty)
      {
        menu.Items.Add(new FenvoliaRadMenuItem("For Location...",
          "javascript:viewChangesForCustomer('BY_LOCATION', '" + status + "');",
          rootText, menuClientId));
      }

      if (txtDepartment.Text != string.Empty)
      {
        menu.Items.Add(new FenvoliaRadMenuItem("For Department...",
          "javascript:viewChangesForCustomer('BY_DEPARTMENT', '" + status + "');",
          rootText, menuClientId));
      }
      return menu;
    }
    #endregion
    #endregion

    #region uxCheckBox_PurchaseSubmit_CheckedChanged
    protected void uxCheckBox_PurchaseSubmit_CheckedChanged(object sender, EventArgs e)
    {
      // Clearing purchase submission also clears and disables vendor selection and rate editing.
      // Ticking it only enables them and leaves them unticked.
      if (uxCheckBox_PurchaseSubmit.Checked == false)
      {
        uxCheckBox_VendorSelect.Checked = false;
        uxCheckBox_VendorSelect.Enabled = false;

        uxCheckBox_RateEdit.Checked = false;
        uxCheckBox_RateEdit.Enabled = false;
      }
      else
      {
        uxCheckBox_VendorSelect.Enabled = true;
        uxCheckBox_RateEdit.Enabled = true;
      }
    }
    #endregion

    #region uxVendorProductViewer_Update_History

    protected void uxVendorProductViewer_Update_History()
    {
      // Reloads history after vendor product changes so the audit entries show right away.
      uxHistoryViewer.LoadHistory();
    }
    #endregion

    #region GetImageStream
    /// <summary>
    /// Gets the image stream.
    /// </summary>
    /// <param name="m_File">The M_ file.</param>
    /// <returns></returns>
    private byte[] GetImageStream(HtmlInputFile m_File)
    {
      byte[] myData = null;
      // Returns null when no file was posted, when it is empty, or when reading throws.
      if ((m_File != null) && (m_File.PostedFile != null) && (m_File.PostedFile.ContentLength > 0))
      {
        try
        {
          // Reads the whole stream into a buffer sized from its length.
          Stream fStream = m_File.PostedFile.InputStream;
          int iFileSize = (int)fStream.Length;
          myData = new Byte[iFileSize];
          fStream.Read(myData, 0, iFileSize);
          fStream.Close();
        }
        catch (Exception)
        {
          return myData;
        }
      }
      return myData;
    }

    #endregion

    #region AdjustSectionAccessKeys

    /// <summary>
    /// Recalculates the access keys so that no gaps occur in the key association 
    /// when invisible tabs are within the tab strip.
    /// </summary>
    private void AdjustSectionAccessKeys()
    {

      // Numbers visible tabs in order. For example, with tabs 2 and 5 hidden, tabs 0, 1, 3, 4 and
      // 6 get keys 1 to 5.
      int i = 0;

      foreach (RadTab tab in uxRadTabStrip.Tabs)
      {
        if (tab.Visible)
        {
          i++;

          // Visible tabs 1 to 9 get their digit, the tenth gets "0", the eleventh "Q" and the
          // twelfth "W". Later visible tabs keep whatever key they had.
          if (i < 10)
          {
            tab.AccessKey = i.ToString();
          }
          else if (i == 10)
          {
            tab.AccessKey = "0";
          }
          else if (i == 11)
          {
            tab.AccessKey = "Q";
          }
          else if (i == 12)
          {
            tab.AccessKey = "W";
          }
        }
      }
    }
    #endregion

    #region btnRefreshGroups_ServerClick
    protected void btnRefreshGroups_ServerClick(object sender, EventArgs e)
    {
      // Refresh data so that associated groups are recalculated.
      this.CurrentCustomer = null;

      // Refresh groups.
      this.LoadGroups();
    }
    #endregion

    #region AddAvatarImage_Click
    protected void uxButton_SaveImage_Click(object sender, EventArgs e)
    {
      // An upload counts only when a file with content was posted.
      if (uxFileUpload_Image.PostedFile != null && uxFileUpload_Image.PostedFile.ContentLength > 0)
      {
        System.Drawing.Image sourceImage = null;

        try
        {
          sourceImage = System.Drawing.Image.FromStream(uxFileUpload_Image.PostedFile.InputStream);
        }
        catch
        {
          // Backslashes in the file name are doubled so the path stays a valid JavaScript string.
          ScriptManager.RegisterStartupScript(Page, Page.GetType(), "invalidFileUpload", String.Format("alert('Error! The selected file \"{0}\" was not saved successfully.');", uxFileUpload_Image.PostedFile.FileName.Replace("\\", "\\\\")), true);
          return;
        }

        System.Drawing.Image newImage = null;

        // Larger images are scaled so the longest side becomes 80 pixels while keeping
        // proportions. For example, 200x100 gives ratio 0.4, difference 120, desired 80, and a
        // 40-pixel short side, so the result is 80x40. A 300x300 image gives 80x80.
        if (sourceImage.Height > 80 || sourceImage.Width > 80)
        {
          const int imageSize = 80;

          var longestSide = Math.Max(sourceImage.Height, sourceImage.Width);
          var shortestSide = Math.Min(sourceImage.Height, sourceImage.Width);

          // The longest side is above 80 in this branch, so desired always comes out as 80.
          var difference = Math.Abs(longestSide - imageSize);
          // Set the ratio.
          var widthByHeightRatio = (imageSize / (double)longestSide);
          var heightOfShortestSide = widthByHeightRatio * shortestSide;
          // Apply the difference to the longest side.
          var desired = longestSide - difference;

          var croppedImage = sourceImage.GetThumbnailImage(sourceImage.Width > sourceImage.Height ? desired : (int)heightOfShortestSide, sourceImage.Height > sourceImage.Width ? desired : (int)heightOfShortestSide, ThumbnailCallback, IntPtr.Zero);

          newImage = croppedImage;
        }
        else
        {
          newImage = sourceImage;
        }

        MemoryStream minst = new MemoryStream();
        // The image is stored as PNG, whatever the uploaded format was.
        newImage.Save(minst, ImageFormat.Png);

        UserAvatarImage image = new UserAvatarImage();
        image.ImageData = minst.ToArray();

        try
        {
          // The new image is saved first. Only then is the customer's previous avatar deleted by
          // identifier, if it exists.
          UserAvatarImageService.Save(image);

          // Deleted the previously uploaded image if no longer being used.
          var avatarImage = new UserAvatarImage(CurrentCustomer.AvatarImage.Identifier);
          if (!avatarImage.IsNew)
          {
            UserAvatarImageService.Delete(avatarImage);
          }

          // The hidden field holds the new identifier so that LoadCustomerFromUI keeps it on later
          // postbacks until the customer is saved.
          uxHiddenField_AvatarImageId.Value = image.Identifier.ToString();
          CurrentCustomer.AvatarImage = new UserAvatarImage(image.Identifier);
        }
        catch (DuplicateEntryException ex)
        {
          // A duplicate name shows an alert, and the avatar display is still refreshed below.
          ScriptManager.RegisterClientScriptBlock(this, GetType(), "duplicateEntryJS", String.Format("alert('An avatar image with the name \"{0}\" already exists.')", ex.Parameters.Get("Name")), true);
        }

        // Redraws the image and remove link from the record's current avatar, the new one after a
        // successful save.
        LoadAvatar();
      }
    }

    #endregion
  }
}
