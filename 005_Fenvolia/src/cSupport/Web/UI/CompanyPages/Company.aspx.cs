/*
 * Backs a company detail page: on a first request it loads a company by the ID query value, or a
 * blank one, and fills the form, list boxes and tabs. On a postback it rebuilds the company from
 * the hidden txtID and copies the form values onto it in Page_Load, which ASP.NET runs before any
 * button or change handler. CurrentCompany loads and caches the entity for the request and keeps
 * txtID in step, so every later method reads and writes the same object. btnSubmit_ServerClick
 * saves the company, its configuration item link, a parent audit entry, a customer link, custom
 * fields and incident SLA updates inside one transaction, then refreshes the UI. SysConfig feature
 * switches and the rep's permission roles decide which tabs, menus and controls are shown or
 * read-only.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Exceptions;
using mivaTix.Framework.Web;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.CompanyPages
{
    public partial class CompanyPage : BanneredPageBase
    {
        /// <summary>
        /// Cache for CurrentCompany, null until the getter first runs in a request; every member
        /// reads the company through the property, so they all share this one instance.
        /// </summary>
        private Company _companyRecord;
        /// <summary>
        /// The getter loads at most once per request and caches the result. On a postback the
        /// identity comes from the hidden txtID, not the query string, so a company created by an
        /// earlier save is reloaded by its new identifier. Any failure while building or loading
        /// the record is published and redirects to the error page rather than returning.
        /// </summary>
        public Company CurrentCompany
        {
            get
            {
                if (_companyRecord == null)
                {
                    // The load span built here limits which properties the rest of the page may
                    // read, so a new property read elsewhere needs a matching entry here or in the
                    // conditional blocks below.
                    try
                    {
                        //Get the Fields that we will need from the object model
                        //If the field is not listed in the loadspan then it will
                        //not be accessible.  Attempting to access a property not in the
                        //LoadSpan will result in a LoadSpanPropertyNotLoadedException
                        var companyLoadSpan = new CompanyLoadSpan(true)
                            {
                                PrimaryContact =
                                {
                                    DisplayName = {Load = true},
                                    FirstName = {Load = true},
                                    LastName = {Load = true}
                                },

                                Parent = {DisplayName = {Load = true}},
                                ServiceLevelAgreement = {Name = {Load = true}},
                                Groups = {
                                    Name = {Load = true},
                                    Load = true
                                },
                                PrimaryGroup = { Name = { Load = true }, GroupType = { Load = true } },
                                CostCenter = {Name = {Load = true}},
                                JobFunction = { Name = { Load = true } },
                                Assets = { Name = { Load = true } },
                                CompanyRelationshipLabel =
                                    {
                                        Label = { Load = true },
                                        Position = { Load = true }
                                    }
                            };

                        // The others-to-notify properties are only loaded when the feature is on,
                        // and LoadOthersToNotify and btnSubmit_ServerClick use them only after the
                        // same switch or control has been set up.
                        if (SysConfig.Global.OthersToNotifyEnabled)
                        {
                            companyLoadSpan.OtherCustomersToNotify.DisplayName.Load = true;
                            companyLoadSpan.OtherCustomersToNotify.EmailAddress.Load = true;
                            companyLoadSpan.OtherCustomersToNotify.Company.Name.Load = true;
                            companyLoadSpan.OtherRepsToNotify.DisplayName.Load = true;
                            companyLoadSpan.OtherRepsToNotify.EmailAddress.Load = true;
                        }

                        // The approval cycle properties are loaded under the same switches that
                        // InitExistingCompany and HandlePostBack check before reading or writing
                        // them; the purchasing cycle needs both approvals and purchasing enabled.
                        if (SysConfig.Incident.Approvals.Enabled)
                        {
                            companyLoadSpan.ApprovalCycle.Name.Load = true;
                            if (SysConfig.Global.UsePurchasing)
                            {
                                companyLoadSpan.PurchasingApprovalCycle.Name.Load = true;
                            }
                        }

                        // Loaded regardless of configuration because InitExistingCompany,
                        // btnSubmit_ServerClick and InitNewMenu all read
                        // AssociatedConfigurationItem without a feature check.
                        companyLoadSpan.AssociatedConfigurationItem.Name.Load = true;

                        if (IsPostBack)
                        {
                            // GetIntFieldValue yields 0 for an empty or malformed hidden value, so
                            // a postback for a company that was never saved falls into the
                            // identifier-0 branch below.
                            int companyId = GetIntFieldValue(txtID);
                            if (companyId == 0)
                            {
                                // Identifier 0 builds a blank, unsaved entity with the same load
                                // span instead of asking CompanyService for a record that does not
                                // exist.
                                _companyRecord = new Company(companyId, companyLoadSpan);
                            }
                            else
                            {
                                _companyRecord = CompanyService.Get(companyId, companyLoadSpan);
                            }
                        }
                        else // Not a postback
                        {
                            // The ID query value is read only on the first request; a value that
                            // is not a number makes int.Parse throw, which the catch below turns
                            // into the EntryNotFound redirect.
                            if (Request.QueryString["ID"] != null)
                            {
                                _companyRecord = CompanyService.Get(int.Parse(Request.QueryString["ID"]), companyLoadSpan);
                            }
                            else
                            {
                                // With no ID in the query string the page opens in new-company
                                // mode, and HandleLoad then checks the create permission instead
                                // of the view permission.
                                _companyRecord = new Company(0, companyLoadSpan);
                            }
                        }

                        // Update the hidden ID field
                        txtID.Value = _companyRecord.Identifier.ToString();
                    }
                    catch (Exception ex)
                    {
                        // The original exception is wrapped so the published entry carries the
                        // postback flag and the identifier that was being loaded.
                        var myException =
                            new FenvoliaException("Unable to get the specified Company Record", ex);
                        myException.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        // The identifier is reported from the same source the try block used: the
                        // hidden field on a postback, the query string otherwise (which may be
                        // null).
                        if (Page.IsPostBack)
                        {
                            myException.AdditionalInformation.Add("Company Identifier", txtID.Value);
                        }
                        else
                        {
                            myException.AdditionalInformation.Add("Company Identifier", Request.QueryString["ID"]);
                        }
                        ExceptionManager.Publish(myException);
                        // Passing true ends the response, so when loading fails the getter does
                        // not fall through to return a null record to its caller.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                // On the success path the cached entity is returned; later reads in the same
                // request skip the load entirely.
                return _companyRecord;
            }
            set
            {
                // Assigning null clears the cache without touching txtID, so the next read loads
                // the company again from the hidden identifier.
                _companyRecord = value;

                // Update the hidden ID field
                if (_companyRecord != null)
                {
                    // Keeps the hidden ID in step with the assigned entity so the next postback
                    // reloads that same company.
                    txtID.Value = _companyRecord.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// Runs on every request. Configuration-driven visibility is applied first, the first
        /// CurrentCompany read then loads the entity, and postback versus first load decides
        /// whether form values are copied onto the entity or the entity is copied into the form.
        /// Custom fields, menus and service contract tabs are rebuilt after that, and the access
        /// keys are assigned last because they depend on the final tab visibility.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Turn on the otn controls
            if (!SysConfig.Global.OthersToNotifyEnabled)
            {
                // Tabs are addressed by position: index 6 pairs with the others-to-notify view, 7
                // with assets, 8 with custom fields, 5 with service contracts, 3 with the vendor
                // products and 2 with history, so reordering tabs in the markup changes which tab
                // these lines hide.
                uxRadTabStrip.Tabs[6].Visible = false;
                uxPageView_OTN.Visible = false;
            }

            if (!SysConfig.Asset.Enabled)
            {
                uxRadTabStrip.Tabs[7].Visible = false;
                uxPageView_Assets.Visible = false;
            }

            //When operating in Asset Management Only Mode, 
            //The incidents module is gone, and the screen takes
            //on a slightly different appearance
            if (SysConfig.License.IsAssetManagementOnly)
            {
                // In asset-management-only mode the SLA section and the help toolbar item are
                // hidden; the other asset-only checks below likewise drop incident, SLA and
                // service contract features.
                uxDiv_SLA.Visible = false;
                uxToolbar_Help.Visible = false; //No Broker Specific help yet
            }

            // Show the Approval Cycle controls only if incidents and approvals are enabled
            if (!SysConfig.License.IsAssetManagementOnly)
            {
                // Approval controls start hidden and are shown only when incidents are licensed
                // and approvals are enabled; the purchasing cycle additionally needs purchasing,
                // matching the binding in LoadApprovalCycles and the reads in HandlePostBack.
                if (SysConfig.Incident.Approvals.Enabled)
                {
                    divApprovals.Visible = true;

                    if (SysConfig.Global.UsePurchasing)
                        divPurchasing.Visible = true;
                }
            }
            
            // Update the History Viewer
            uxHistoryViewer.EntityIdentifier = CurrentCompany.Identifier;
            // Audit history for the company entity; the identifier set on the line above is 0 for
            // a blank company until btnSubmit_ServerClick saves it and sets the identifier again.
            uxHistoryViewer.HistoryType = HistoryTypes.AuditHistory;
            uxHistoryViewer.EntityType = SupportedHistoryEntities.Company;

            // The configuration item selector is filtered to items that can be associated with
            // companies.
            uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.Company;

            // HandlePostBack must run before the button handlers so that CurrentCompany already
            // holds the submitted form values when btnSubmit_ServerClick saves it.
            if (Page.IsPostBack) // Post Back
            {
                // Copies the form into CurrentCompany and applies read-only rules through
                // ConfigureUI, which also clears the custom fields and menu that are rebuilt
                // further down in this method.
                HandlePostBack();
            }
            else // Not a postback
            {
                // Binds the list controls and fills the form from the entity, redirecting away
                // when the rep lacks the view or create permission.
                HandleLoad();
                // A blank company has nothing in its audit trail, so history is loaded only for an
                // existing record.
                if (!CurrentCompany.IsNew)
                    uxHistoryViewer.LoadHistory(); //Load History for all tabs
            }

            //show the vendor tab if company is vendor and purchasing is on
            uxVendorProductViewer.Visible = uxCheckBox_IsVendor.Visible && uxCheckBox_IsVendor.Checked && SysConfig.Global.UsePurchasing;
            // The vendor tab and product viewer are shown only when the vendor checkbox is both
            // visible and checked and purchasing is enabled; a postback that ticks the box
            // therefore reveals the tab on the response.
            uxRadTabStrip.Tabs[3].Visible = uxCheckBox_IsVendor.Visible && uxCheckBox_IsVendor.Checked && SysConfig.Global.UsePurchasing;
            // The cost center selector follows the purchasing switch alone.
            divCostCenterSelect.Visible = SysConfig.Global.UsePurchasing;

            // The vendor product viewer is pointed at the current identifier on every request; for
            // a new company this is the pre-save value, and btnSubmit_ServerClick later moves any
            // products entered before insert onto the saved identifier.
            uxVendorProductViewer.VendorId = CurrentCompany.Identifier;
            uxVendorProductViewer.VendorType = EntityTypes.Company;

            // Others-to-notify data is only touched when the feature is enabled, matching the
            // conditional load span entries in CurrentCompany.
            if (SysConfig.Global.OthersToNotifyEnabled)
            {
                LoadOthersToNotify();
            }

            // Custom fields are added and loaded afresh on each request, keyed by the company
            // identifier as a string.
            CustomFields.UseBorder = false;
            CustomFields.AddCustomFields(CustomCollectionType.COMPANIES);
            CustomFields.LoadCustomFields(CurrentCompany.Identifier.ToString(), CustomCollectionType.COMPANIES);

            // When no custom fields are defined for companies, both the tab at index 8 and its
            // page view are hidden.
            if (CustomFields.GetFieldCount() == 0)
            {
                uxRadTabStrip.Tabs[8].Visible = false;
                uxPageView_CustomFields.Visible = false;
            }

            // Menus are built after the postback or load handling so they reflect the entity's new
            // or existing state and the rep's roles.
            InitMenus();

            // Service contracts need incidents licensed and the service contract switch on;
            // otherwise both the view and tab 5 are hidden.
            if (!SysConfig.License.IsAssetManagementOnly && SysConfig.Global.UseServiceContracts)
            {
                // The viewer receives a fresh Company carrying only the identifier rather than the
                // fully loaded entity.
                uxServiceContractViewer.Container = new Company(CurrentCompany.Identifier);
                uxPageView_ServiceContracts.Visible = true;
                uxRadTabStrip.Tabs[5].Visible = true; //show the service contract tab
            }
            else
            {
                uxPageView_ServiceContracts.Visible = false;
                uxRadTabStrip.Tabs[5].Visible = false; //Hide the service contract tab.
            }

            // The right-hand group is hidden through CSS display rather than Visible, so it is
            // still rendered to the browser when multi-level companies are off.
            rightGroup.Style.Add(HtmlTextWriterStyle.Display, SysConfig.Global.UseMultiLevelCompanies ? string.Empty : "none");

            // The associated configuration item section follows the CMDB switch.
            divAssociatedConfigurationItem.Visible = SysConfig.Global.UseCMDB;
            // Must stay last in Page_Load: access keys are numbered over visible tabs, so any
            // later visibility change would leave them out of step.
            AdjustSectionAccessKeys();
        }

        /// <summary>
        /// Updates the container object with the UI data.
        /// </summary>
        private void HandlePostBack()
        {
            // Update the container object withe the UI Data
            CurrentCompany.Name = txtName.Text;
            // An existing GUID from the hidden field is reused; HandleLoad fills it on the first
            // request, so the attachments frame and the saved company share the same GUID.
            if (txtGUID.Value.Length > 0)
            {
                CurrentCompany.Guid = new Guid(txtGUID.Value);
            }
            else
            {
                // When no GUID came back, a new one is generated and written to the hidden field
                // in brace format so the following postbacks keep it.
                CurrentCompany.Guid = Guid.NewGuid();
                txtGUID.Value = CurrentCompany.Guid.ToString("B");
            }
            CurrentCompany.Industry = txtIndustry.Text;
            CurrentCompany.Location = txtLocation.Text;
            CurrentCompany.Number = txtCompanyNumber.Text;
            CurrentCompany.Phone = txtPhone.Text;
            CurrentCompany.Region = txtRegion.Text;
            CurrentCompany.MailingAddress1 = txtMailingAddress1.Text;
            CurrentCompany.MailingAddress2 = txtMailingAddress2.Text;
            CurrentCompany.MailingAddress3 = txtMailingAddress3.Text;
            CurrentCompany.MailingAddressCity = txtMailingCity.Text;
            CurrentCompany.MailingAddressState = txtMailingState.Text;
            CurrentCompany.MailingAddressPostalCode = txtMailingPostalCode.Text;
            CurrentCompany.MailingAddressCountry = txtMailingCountry.Text;
            CurrentCompany.StreetAddress1 = txtStreetAddress1.Text;
            CurrentCompany.StreetAddress2 = txtStreetAddress2.Text;
            CurrentCompany.StreetAddress3 = txtStreetAddress3.Text;
            CurrentCompany.StreetAddressCity = txtStreetCity.Text;
            CurrentCompany.StreetAddressState = txtStreetState.Text;
            CurrentCompany.StreetAddressPostalCode = txtStreetPostalCode.Text;
            CurrentCompany.StreetAddressCountry = txtStreetCountry.Text;
            CurrentCompany.Comments = txtComments.Text;
            // The SLA list always contains the inserted "None" item with value "0", so Int32.Parse
            // receives a number; "None" becomes a ServiceLevelAgreement with identifier 0.
            CurrentCompany.ServiceLevelAgreement = new ServiceLevelAgreement(Int32.Parse(lstSLAType.SelectedValue));
            // The primary group identifier comes from a text box through GetIntFieldValue, so
            // blank or malformed text yields group 0.
            CurrentCompany.PrimaryGroup = new Group(GetIntFieldValue(tbGroupPrimaryId));
            CurrentCompany.IsVendor = uxCheckBox_IsVendor.Checked;
            // Index 0 is the "None" item inserted by HandleLoad with value "-1"; selecting it
            // gives a parameterless label instead of parsing -1.
            if (uxDropDownList_CompanyRelationshipLabels.SelectedIndex == 0)
            {
                CurrentCompany.CompanyRelationshipLabel = new CompanyRelationshipLabel();
            }
            else
            {
                CurrentCompany.CompanyRelationshipLabel = new CompanyRelationshipLabel(Int32.Parse(uxDropDownList_CompanyRelationshipLabels.SelectedValue));
            }
            // Both hidden fields must hold integers, because Int32.Parse throws on empty text;
            // InitExistingCompany fills them with the current identifiers for existing companies.
            CurrentCompany.CostCenter = new CostCenter(Int32.Parse(uxHiddenField_CostCenterId.Value));
            CurrentCompany.JobFunction = new JobFunction(Int32.Parse(uxHiddenField_JobFunctionId.Value));
            // The names of the cost center and job function just assigned are echoed back into the
            // selector so it shows the chosen values after the postback.
            uxCostCenterSelect.CostCenterText = CurrentCompany.CostCenter.Name;
            uxCostCenterSelect.JobFunctionText = CurrentCompany.JobFunction.Name;

            // Approval cycles are only read when approvals are enabled, because otherwise the
            // drop-downs are never bound by LoadApprovalCycles.
            if (SysConfig.Incident.Approvals.Enabled)
            {
                CurrentCompany.ApprovalCycle = new ApprovalCycle(Int32.Parse(uxDropDownList_ApprovalCycle.SelectedValue));
                if (SysConfig.Global.UsePurchasing)
                {
                    CurrentCompany.PurchasingApprovalCycle = new ApprovalCycle(Int32.Parse(uxDropDownList_PurchasingApprovalCycle.SelectedValue));
                }
            }

            // A blank hidden value means no primary contact, stored as a parameterless Customer;
            // any other text goes through GetIntFieldValue, so malformed text becomes contact 0.
            if (txtPrimaryContactID.Value.Trim().Length > 0)
            {
                CurrentCompany.PrimaryContact = new Customer(GetIntFieldValue(txtPrimaryContactID));
            }
            else
            {
                CurrentCompany.PrimaryContact = new Customer();
            }

            // Same rule for the parent company: blank means a parameterless Company, otherwise the
            // parsed identifier.
            if (txtParentCompanyID.Value.Trim().Length > 0)
            {
                CurrentCompany.Parent = new Company(GetIntFieldValue(txtParentCompanyID));
            }
            else
            {
                CurrentCompany.Parent = new Company();
            }

            // Membership handling
            lbMembershipDisplay.Items.Clear();
            lbNoMembership.Items.Clear();
            Group group = null;
            // Groups built here carry a load span holding only the group type, and take their
            // names from the list item text rather than a fresh lookup.
            GroupLoadSpan loadSpans = new GroupLoadSpan(false);
            loadSpans.GroupType.Load = true;
            GroupCollection gc = new GroupCollection();

            // The primary group, if one is set, is always placed first in the membership
            // collection.
            if (!CurrentCompany.PrimaryGroup.IsNew)
            {
                gc.Add(CurrentCompany.PrimaryGroup);
            }

            // Each non-primary group goes either to the membership collection and display list
            // (when selected) or to the no-membership list. Example: primary 5 and list items 5, 7
            // and 9 with only 7 selected give Groups [5, 7], display [7] and no-membership [9].
            foreach (ListItem li in lbMembership.Items)
            {
                // The primary group is skipped here so it is neither added twice nor listed as a
                // non-member.
                if (CurrentCompany.PrimaryGroup.Identifier != Int32.Parse(li.Value))
                {
                    if (li.Selected)
                    {
                        group = new Group(Int32.Parse(li.Value), loadSpans);
                        group.Name = li.Text;
                        gc.Add(group);
                        // The same ListItem object is added to the display list, so it carries its
                        // selected state from lbMembership.
                        lbMembershipDisplay.Items.Add(li);
                    }
                    else
                    {
                        lbNoMembership.Items.Add(li);
                    }
                }
            }
            //Remove the Selections (so nothing shows highlighted)
            foreach (ListItem li in lbMembershipDisplay.Items)
            {
                // Clears the selected flag carried over from lbMembership so nothing is
                // highlighted in the display list.
                li.Selected = false;
            }

            // An empty collection is written only for existing companies, clearing their
            // memberships; for a new company with no groups, Groups is left as loaded.
            if (gc.Count > 0)
            {
                CurrentCompany.Groups = gc;
            }
            else if (!CurrentCompany.IsNew)
            {
                CurrentCompany.Groups = new GroupCollection();
            }
            // Read-only rules are applied after the entity is updated so they can check its new or
            // existing state and PendingDeletion.
            ConfigureUI();
        }

        /// <summary>
        /// Configures the UI state based on several configuration variables.
        /// </summary>
        private void ConfigureUI()
        {
            // An existing company becomes read-only without the edit role or when it is pending
            // deletion; a new one without the create role. For existing companies the custom
            // fields and menu are cleared here, and Page_Load rebuilds both right after
            // HandlePostBack returns.
            if (!CurrentCompany.IsNew)
            {
                // Is the current entity not editable?  Is it pending deletion
                if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)) ||
                    CurrentCompany.PendingDeletion)
                {
                    SetUIReadOnly();
                }

                CustomFields.ClearCustomFields();

                // Clear the menu
                uxRadMenu.Items.Clear();
            }
            else if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New)
                || CurrentCompany.PendingDeletion)
            {
                // New companies use the create permission instead of edit, with the same
                // pending-deletion rule.
                SetUIReadOnly();
            }
            // Hide the "New Company" btn if the user can't add companies
            if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New)))
            {
                // The new-company button is hidden for reps without the create role, whether or
                // not the current record is new.
                divNewCompanyButton.Visible = false;
            }
        }

        /// <summary>
        /// Runs only on the first request. The SLA, approval cycle and relationship label lists are
        /// bound before InitExistingCompany so it can select the company's current values by
        /// identifier. Permission failures redirect and end the response.
        /// </summary>
        private void HandleLoad()
        {
            // Must precede InitExistingCompany, which selects the company's SLA in this list by
            // value.
            LoadSLATypes();
            if (SysConfig.Incident.Approvals.Enabled)
            {
                LoadApprovalCycles();
            }

            // The asset viewer gets the loaded entity as its container.
            uxAssetViewer.AssetContainer = CurrentCompany;

            //Fill in the Company Label dropdown.  (It is used in both new and existing modes
            uxDropDownList_CompanyRelationshipLabels.DataSource = CompanyRelationshipLabelCollectionService.Get(new CompanyRelationshipLabelLoadSpan(true), true);
            uxDropDownList_CompanyRelationshipLabels.DataTextField = "Label";
            uxDropDownList_CompanyRelationshipLabels.DataValueField = "Identifier";
            // Labels are bound with Label as text and Identifier as value, so selected values
            // parse back to label identifiers in HandlePostBack.
            uxDropDownList_CompanyRelationshipLabels.DataBind();

            //Add the default "None" Option.
            uxDropDownList_CompanyRelationshipLabels.Items.Insert(0, new ListItem("None", "-1"));

            // Is the current entity not editable?  Is it pending deletion
            if (!CurrentCompany.IsNew)
            {
                // Viewing an existing company requires the view role; DenyPermission redirects and
                // ends the response.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View))
                {
                    DenyPermission();
                }

                // It is an existing Company, load info from the DB
                InitExistingCompany();
                // The attachments frame is keyed by the company GUID that InitExistingCompany just
                // wrote into txtGUID, which is why this line follows that call.
                ifraAttachments.Attributes["src"] = "../Common/pages/Attachments.aspx?AttachmentType=9&GUID=" +
                                                    txtGUID.Value;

                // Without the edit role, or while pending deletion, the form is made read-only and
                // the attachments page is told to be read-only too.
                if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)) ||
                    CurrentCompany.PendingDeletion)
                {
                    SetUIReadOnly();

                    ifraAttachments.Attributes["src"] += "&ReadOnly=True";
                }

                // The new-company button is hidden for reps without the create role.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
                {
                    divNewCompanyButton.Visible = false;
                }

                // Loads the audit history for the existing company on the first request.
                uxHistoryViewer.LoadHistory();
            }
            else
            {
                // Creating a company requires the create role; otherwise the page redirects.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
                {
                    DenyPermission();
                }

                // It is a new company, haven a GUID ready for the attachments page
                txtGUID.Value = Guid.NewGuid().ToString("B");
                // A new company uses the GUID generated on the line above, so attachments added
                // before the first save share the GUID that HandlePostBack later assigns to the
                // entity.
                ifraAttachments.Attributes["src"] = "../Common/pages/Attachments.aspx?AttachmentType=9&GUID=" +
                                                    txtGUID.Value;

                // Hide the History Tab if it is new
                uxRadTabStrip.Tabs[2].Visible = false;
                // History is hidden for a new company; btnSubmit_ServerClick shows the tab and
                // view again after the first successful save.
                uxPageView_History.Visible = false;
            }
            // Groups are loaded after the new-or-existing branch so the primary group box and
            // membership lists reflect the entity just prepared.
            LoadGroups();     // Load Company Groups

            // Check to see if we use purchasing.  If not, hide the IsVendor Checkbox
            divIsVendor.Visible = SysConfig.Global.UsePurchasing;

            // Activates the company label option
            uxDiv_RelationshipLabel.Visible = SysConfig.Global.UseMultiLevelCompanies;
        }

        /// <summary>
        /// Gets called on an existing company page load.  Initializes
        /// all relevant controls with information from the Company object
        /// </summary>
        private void InitExistingCompany()
        {
            // Add the GUID reference so we have something to reference when they attach a file
            txtGUID.Value = CurrentCompany.Guid.ToString("B");
            txtName.Text = CurrentCompany.Name;
            txtCompanyNumber.Text = CurrentCompany.Number;
            txtRegion.Text = CurrentCompany.Region;
            txtPhone.Text = CurrentCompany.Phone;
            txtIndustry.Text = CurrentCompany.Industry;
            txtLocation.Text = CurrentCompany.Location;
            txtStreetAddress1.Text = CurrentCompany.StreetAddress1;
            txtStreetAddress2.Text = CurrentCompany.StreetAddress2;
            txtStreetAddress3.Text = CurrentCompany.StreetAddress3;
            txtStreetCity.Text = CurrentCompany.StreetAddressCity;
            txtStreetState.Text = CurrentCompany.StreetAddressState;
            txtStreetPostalCode.Text = CurrentCompany.StreetAddressPostalCode;
            txtStreetCountry.Text = CurrentCompany.StreetAddressCountry;
            txtMailingAddress1.Text = CurrentCompany.MailingAddress1;
            txtMailingAddress2.Text = CurrentCompany.MailingAddress2;
            txtMailingAddress3.Text = CurrentCompany.MailingAddress3;
            txtMailingCity.Text = CurrentCompany.MailingAddressCity;
            txtMailingState.Text = CurrentCompany.MailingAddressState;
            txtMailingPostalCode.Text = CurrentCompany.MailingAddressPostalCode;
            txtMailingCountry.Text = CurrentCompany.MailingAddressCountry;
            txtComments.Text = CurrentCompany.Comments;
            // Contact and parent identifiers go into hidden fields that HandlePostBack parses; a
            // missing contact or parent shows its empty entity's identifier.
            txtPrimaryContactID.Value = CurrentCompany.PrimaryContact.Identifier.ToString();
            txtPrimaryContactName.Text = CurrentCompany.PrimaryContact.DisplayName;
            txtParentCompanyID.Value = CurrentCompany.Parent.Identifier.ToString();
            txtParentCompany.Text = CurrentCompany.Parent.DisplayName;
            uxCheckBox_IsVendor.Checked = CurrentCompany.IsVendor;

            // A label with IsNew set selects the "None" item at index 0; otherwise the item whose
            // value equals the label identifier is selected.
            if (CurrentCompany.CompanyRelationshipLabel.IsNew)
            {
                uxDropDownList_CompanyRelationshipLabels.SelectedIndex = 0;
            }
            else
            {
                uxDropDownList_CompanyRelationshipLabels.Items.FindByValue(
                    CurrentCompany.CompanyRelationshipLabel.Identifier.ToString()).Selected = true;
            }
            // These hidden fields are what HandlePostBack parses with Int32.Parse, so they always
            // hold the identifier text of the current cost center and job function.
            uxHiddenField_CostCenterId.Value = CurrentCompany.CostCenter.Identifier.ToString();
            uxHiddenField_JobFunctionId.Value = CurrentCompany.JobFunction.Identifier.ToString();
            uxCostCenterSelect.CostCenterText = CurrentCompany.CostCenter.Name;
            uxCostCenterSelect.JobFunctionText = CurrentCompany.JobFunction.Name;

            // If the company's SLA identifier is not among the bound items, nothing is marked
            // selected and the list falls back to its first item, "None".
            ListItem currentSLA = lstSLAType.Items.FindByValue(CurrentCompany.ServiceLevelAgreement.Identifier.ToString());
            if (currentSLA != null)
                currentSLA.Selected = true;

            // Approval cycles are selected only under the same switches used to bind their lists;
            // an identifier not in the list leaves the default "None" item.
            if (SysConfig.Incident.Approvals.Enabled)
            {
                ListItem masterApprovalCycle =
                    uxDropDownList_ApprovalCycle.Items.FindByValue(
                        CurrentCompany.ApprovalCycle.Identifier.ToString());
                if (masterApprovalCycle != null)
                    masterApprovalCycle.Selected = true;

                if (SysConfig.Global.UsePurchasing)
                {
                    masterApprovalCycle =
                        uxDropDownList_PurchasingApprovalCycle.Items.FindByValue(
                            CurrentCompany.PurchasingApprovalCycle.Identifier.ToString());
                    if (masterApprovalCycle != null)
                        masterApprovalCycle.Selected = true;
                }
            }

            //Setup the configuration item controls
            uxLinkButton_AssociatedConfigurationItem.Text = CurrentCompany.AssociatedConfigurationItem.Name;
            // The link opens the configuration item page in a new window and returns false so the
            // link button does not post back.
            uxLinkButton_AssociatedConfigurationItem.OnClientClick = string.
                Format("window.open('../ConfigurationItem/Default.aspx?ID={0}'); return false;",
                       CurrentCompany.AssociatedConfigurationItem.Identifier);
            // The hidden identifier is the value btnSubmit_ServerClick compares with the stored
            // association to detect a change.
            uxHiddenField_ConfigurationItemIdentifier.Value =
                CurrentCompany.AssociatedConfigurationItem.Identifier.ToString();
        }

        /// <summary>
        /// Sets all fields in the UI to a Read-Only state
        /// </summary>
        private void SetUIReadOnly()
        {
            // Hiding the save buttons removes the visible save actions for the read-only view.
            divSaveButton.Visible = false;
            divSaveAndCloseButton.Visible = false;

            // Label
            lblCompanyName.Enabled = false;

            // Company Name
            txtName.ReadOnly = true;

            // Primary Contact Label
            lblPrimaryContact.Enabled = false;
            // Primary Contact Info
            txtPrimaryContactName.ReadOnly = true;
            // An empty NavigateUrl leaves the contact selector link with nowhere to go.
            selectPrimaryContact.NavigateUrl = "";
            selectPrimaryContact.CssClass = "clsNormalText"; //Causes the link part to look plain instead of blue

            // Company Number Label
            lblCompanyNumber.Enabled = false;
            // Company Number
            txtCompanyNumber.ReadOnly = true;

            // Phone Label
            lblPhone.Enabled = false;
            // Phone
            txtPhone.ReadOnly = true;

            // Region Label
            lblRegion.Enabled = false;
            // Region
            txtRegion.ReadOnly = true;

            // Location Label
            lblLocation.Enabled = false;
            // Location
            txtLocation.ReadOnly = true;

            // Industry Label
            lblIndustry.Enabled = false;
            // Industry
            txtIndustry.ReadOnly = true;

            // Mailing Address Label
            lblMailingAddress1.Enabled = false;
            // Mailing Address, Address 1
            txtMailingAddress1.ReadOnly = true;
            // Mailing Address, Address 2
            txtMailingAddress2.ReadOnly = true;
            // Mailing Address, Address3
            txtMailingAddress3.ReadOnly = true;
            // Mailing Address City Label
            lblMailingCity.Enabled = false;
            // Mailing Address City#
            txtMailingCity.ReadOnly = true;
            // Mailing Address Postal Code Label
            lblMailingPostalCode.Enabled = false;
            // Mailing Address Postal Code
            txtMailingPostalCode.ReadOnly = true;
            // Mailing Address Country Label
            lblMailingCountry.Enabled = false;
            // Mailing Address Country
            txtMailingCountry.ReadOnly = true;
            // Mailing Address State Label
            lblMailingState.Enabled = false;
            // Mailing Address State
            txtMailingState.ReadOnly = true;

            // Street Address Label
            lblStreetAddress1.Enabled = false;
            // Street Address, Address 1
            txtStreetAddress1.ReadOnly = true;
            // Street Address, Address 2
            txtStreetAddress2.ReadOnly = true;
            // Street Address, Address3
            txtStreetAddress3.ReadOnly = true;
            // Street Address City Label
            lblStreetCity.Enabled = false;
            // Street Address City#
            txtStreetCity.ReadOnly = true;
            // Street Address Country Label
            lblStreetCountry.Enabled = false;
            // Street Address Country
            txtStreetCountry.ReadOnly = true;
            // Street Address Postal Code Label
            lblStreetPostalCode.Enabled = false;
            // Street Address Postal Code
            txtStreetPostalCode.ReadOnly = true;
            // Street Address State Label
            lblStreetState.Enabled = false;
            // Street Address State
            txtStreetState.ReadOnly = true;

            // Custom Fields
            CustomFields.IsReadOnly = true;

            //Service Level Agreement
            lblSLAType.Enabled = false;
            // The SLA list is disabled along with its label, so it cannot be changed in the
            // read-only view.
            lstSLAType.Enabled = false;

            //Comments
            uxImageButton_CommentsSpellCheck.Enabled = false;//No need to spell check agains the commens if it is read-only.
            lblComments.Enabled = false;
            txtComments.ReadOnly = true;

            // Specialty Controls
            uxLabel_RelationshipLabel.Enabled = false;
            // The relationship label drop-down and the company selector are disabled along with
            // their label.
            uxDropDownList_CompanyRelationshipLabels.Enabled = false;
            selectCompany.Enabled = false;

            // ServiceContract control
            uxServiceContractViewer.Enabled = false;

            // Is Vendor Checkbox
            uxLabel_IsVendor.Enabled = false;
            uxCheckBox_IsVendor.Enabled = false;

            //Company Groups
            lbNoMembership.Enabled = false;
            // Both membership lists are disabled so groups cannot be moved between them.
            lbMembershipDisplay.Enabled = false;

            // The others-to-notify view is hidden entirely in read-only mode rather than disabled.
            uxPageView_OTN.Visible = false;
            uxRadTabStrip.Tabs[5].Visible = true; 

            // The asset viewer is disabled only when its page view is visible.
            if (uxPageView_Assets.Visible)
                uxAssetViewer.Enabled = false;

            // The plain configuration item label is shown and the link for choosing another item
            // is hidden.
            uxLabel_AssociatedConfigurationItem.Visible = true;
            uxLinkButton_AssociatedConfigurationItemSelect.Visible = false;
        }

        /// <summary>
        /// Loads the SLA Types in SLA Selector
        /// </summary>
        private void LoadSLATypes()
        {
            // The proxy is disposed when binding finishes; the returned data exposes SLA_NAME and
            // ID, bound as text and value.
            using (SLAProxyService proxy = new SLAProxyService())
            {
                lstSLAType.DataTextField = "SLA_NAME";
                lstSLAType.DataValueField = "ID";
                lstSLAType.DataSource = proxy.GetAllSLAsForDisplay(false);
                lstSLAType.DataBind();

                // "None" with value "0" is inserted at index 0 so it is the default when the
                // company's SLA is not found, and HandlePostBack parses it to SLA 0.
                ListItem li = new ListItem("None", "0");
                lstSLAType.Items.Insert(0, li);
            }
        }

        /// <summary>
        /// Loads the Approval Cycles in the rep selectors
        /// </summary>
        private void LoadApprovalCycles()
        {
            // Only cycle names are loaded, which is all the drop-downs display.
            var loadSpan = new ApprovalCycleLoadSpan(false) { Name = { Load = true } };

            // One fetched collection feeds both drop-downs, so the standard and purchasing lists
            // always offer the same cycles.
            ApprovalCycleCollection approvalCycles = ApprovalCycleCollectionService.Get(loadSpan);

            uxDropDownList_ApprovalCycle.DataTextField = "Name";
            uxDropDownList_ApprovalCycle.DataValueField = "Identifier";
            uxDropDownList_ApprovalCycle.DataSource = approvalCycles;
            uxDropDownList_ApprovalCycle.DataBind();

            // Each list gets a "None" item with value "0" at index 0, which HandlePostBack parses
            // into an ApprovalCycle with identifier 0.
            ListItem li = new ListItem("None", "0");
            uxDropDownList_ApprovalCycle.Items.Insert(0, li);

            // The purchasing list is bound only when purchasing is on, matching the check in
            // HandlePostBack before it reads that list.
            if (SysConfig.Global.UsePurchasing)
            {
                uxDropDownList_PurchasingApprovalCycle.DataTextField = "Name";
                uxDropDownList_PurchasingApprovalCycle.DataValueField = "Identifier";
                uxDropDownList_PurchasingApprovalCycle.DataSource = approvalCycles;
                uxDropDownList_PurchasingApprovalCycle.DataBind();

                li = new ListItem("None", "0");
                uxDropDownList_PurchasingApprovalCycle.Items.Insert(0, li);
            }
        }

        /// <summary>
        /// Loads the points of Primary Point of Contact and group menbership lists.
        /// </summary>
        private void LoadGroups()
        {
            // Load in Primary Point of Contact
            tbGroupPrimary.Text = CurrentCompany.PrimaryGroup.Name;
            // This text box is read back by GetIntFieldValue in HandlePostBack, so it must hold
            // the plain identifier.
            tbGroupPrimaryId.Text = CurrentCompany.PrimaryGroup.Identifier.ToString();

            // Load in remaining groups
            GroupLoadSpan loadSpans = new GroupLoadSpan(false);
            loadSpans.Name.Load = true;
            // Every customer group is bound into lbMembership; HandlePostBack later splits these
            // items by their selected state into the two visible lists.
            GroupCollection gc =  GroupCollectionService.GetCustomerGroups(loadSpans);
            lbMembership.DataSource = gc;
            lbMembership.DataTextField = "Name";
            lbMembership.DataValueField = "Identifier";
            lbMembership.DataBind();
            
            // Loads in new or existing company
            if (CurrentCompany != null && !CurrentCompany.IsNew)
            {
                // For an existing company the display list is bound to its current groups and the
                // primary group is then removed from it.
                lbMembershipDisplay.DataSource = CurrentCompany.Groups;
                lbMembershipDisplay.DataTextField = "Name";
                lbMembershipDisplay.DataValueField = "Identifier";
                lbMembershipDisplay.DataBind();

                // The removed item has to match the primary group's name and identifier together
                // for the list to find it.
                lbMembershipDisplay.Items.Remove(new ListItem(CurrentCompany.PrimaryGroup.Name, CurrentCompany.PrimaryGroup.Identifier.ToString()));

                foreach (Group group in gc)
                {
                    // Groups that are neither in the company's collection nor its primary group go
                    // to the no-membership list.
                    if (!CurrentCompany.Groups.Contains(group) && CurrentCompany.PrimaryGroup != group)
                    {
                        lbNoMembership.Items.Add(new ListItem(group.Name, group.Identifier.ToString()));
                    }
                }
            }
            else
            {
                // A new company has no memberships, so every customer group starts in the
                // no-membership list.
                lbNoMembership.DataSource = gc;
                lbNoMembership.DataTextField = "Name";
                lbNoMembership.DataValueField = "Identifier";
                lbNoMembership.DataBind();
            }
        }

        /// <summary>
        /// Loads the OtherCustomersToNotify control
        /// with the list of others to notify for the CurrentCustomer
        /// </summary>
        private void LoadOthersToNotify()
        {
            // Values are assigned only on the first request; on postbacks this method sets
            // nothing, and btnSubmit_ServerClick reads the lists back from the control.
            if (!IsPostBack)
            {
                if (CurrentCompany != null && !CurrentCompany.IsNew)
                {
                    // An existing company supplies its loaded customer and rep lists, which the
                    // CurrentCompany load span includes when this feature is enabled.
                    uxOthersToNotify_Company.CurrentOTN = CurrentCompany.OtherCustomersToNotify;
                    uxOthersToNotify_Company.CurrentRepsOTN = CurrentCompany.OtherRepsToNotify;
                }
                else
                {
                    // A new company starts with empty customer and rep collections.
                    uxOthersToNotify_Company.CurrentOTN = new CustomerCollection();
                    uxOthersToNotify_Company.CurrentRepsOTN = new SupportRepresentativeCollection();
                }
            }
        }

        /// <summary>
        /// Stores the chosen configuration item in the hidden field that btnSubmit_ServerClick
        /// compares with the saved association, and points the link at the new item. Nothing is
        /// saved until the user submits.
        /// </summary>
        protected void uxConfigurationItemSelect_ItemSelected(object sender,
            Common.UserControls.ConfigurationItemSelect.ConfigurationItemSelectEventArgs e)
        {
            uxHiddenField_ConfigurationItemIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLinkButton_AssociatedConfigurationItem.Text = e.SelectedConfigurationItemName;
            uxLinkButton_AssociatedConfigurationItem.OnClientClick = string.
                Format("window.open('../ConfigurationItem/Default.aspx?ID={0}'); return false;",
                       e.SelectedConfigurationItemIdentifier);
            // The ScriptManager call closes the selection dialog once the response reaches the
            // browser; the final true wraps the script in script tags.
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "hideSelectionModal",
                                                    string.
                                                        Format(
                                                            "FenvoliaDialog.close('{0}');",
                                                            uxFenvoliaDialog_SelectAssociatedConfigurationItem.ID), true);
            // Menus are rebuilt because this event arrives after Page_Load has already built them.
            InitMenus();
            uxConfigurationItemSelect.ResetSearchString();
        }

        protected void uxButton_ClearSelectedConfigurationItem_Click(object sender, EventArgs e)
        {
            // "0" means no item; btnSubmit_ServerClick then clears the existing association
            // without linking a new one.
            uxHiddenField_ConfigurationItemIdentifier.Value = "0";
            uxLinkButton_AssociatedConfigurationItem.Text = "";
            uxConfigurationItemSelect.ResetSearchString();
            InitMenus();
        }

        /// <summary>
        /// Checks the edit role for existing companies or the create role for new ones, then saves
        /// inside a transaction. The previous configuration item is unlinked before the new one is
        /// assigned, parent-change state is read before CompanyService.Save, and steps needing the
        /// saved identifier follow it. Commit comes only after custom fields and history are
        /// handled, and a duplicate name rolls back and raises a browser alert.
        /// </summary>
        protected void btnSubmit_ServerClick(object sender, EventArgs e)
        {
            // Is it a new entity?
            bool isNew = false;
            if (!CurrentCompany.IsNew)
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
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
                isNew = true;
            }

            try
            {
                // Every save below, including configuration items, audit history, customer,
                // incidents and custom fields, runs inside this one transaction and is committed
                // or rolled back together.
                TransactionManager.BeginTransaction();

                // ApplyGroups
                if (Boolean.Parse(txtApplyGroups.Value))
                {
                    // Membership changes are pushed to the company's customers only when the
                    // client sets txtApplyGroups; Boolean.Parse needs "true" or "false" there, and
                    // the startup script refreshes the groups in the browser.
                    GroupService.ApplyCompanyMembershipChangesToCustomers(CurrentCompany, CurrentCompany.Groups);
                    Page.ClientScript.RegisterStartupScript(GetType(), "updateCustomerGroups",
                                                            "<script language=\"JavaScript\">updateCustomerGroups();</script>");
                }

                // Get indicator for SLA update, when needed.
                var slaChanged = false;
                // The SLA load span state is read before CompanyService.Save; the flag set from it
                // decides whether HandleSlaChange runs after the save.
                if (CurrentCompany.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Clean)
                {
                    slaChanged = true;
                }

                // update others to notify for company
				CurrentCompany.OtherCustomersToNotify = uxOthersToNotify_Company.CurrentOTN;
                CurrentCompany.OtherRepsToNotify = uxOthersToNotify_Company.CurrentRepsOTN;
                // Asset and service contract lists come from their viewers, replacing what the
                // entity loaded.
                CurrentCompany.Assets = uxAssetViewer.CurrentAssets;

                // update service contracts for company
                CurrentCompany.ServiceContracts = uxServiceContractViewer.CurrentServiceContracts;
                // No company dependancy needed for these queries.
                CurrentCompany.ServiceContracts.LoadSpan.Name.Load = true;

                // Set only when a new, non-zero configuration item is chosen; it triggers the
                // linking step after the company is saved.
                var ciChanged = false;
                //Update the External ConfigurationItem descriptor with the proper association
                if (!CurrentCompany.AssociatedConfigurationItem.IsNew)
                {
                    //if we are removing our association with the config item
                    if (CurrentCompany.AssociatedConfigurationItem.Identifier.ToString() !=
                        uxHiddenField_ConfigurationItemIdentifier.Value)
                    {
                        //Remove our association to the external item
                        var currentConfigurationItem = new ConfigurationItem(CurrentCompany.AssociatedConfigurationItem.Identifier);
                        // An empty Company clears the previous configuration item's association
                        // before the company moves to the new one.
                        currentConfigurationItem.AssociatedCompany = new Company();
                        ConfigurationItemService.Save(currentConfigurationItem);
                    }
                }

                // The stored identifier is compared as text with the hidden field. Example: stored
                // 12 and hidden "0" unlinks 12 and leaves ciChanged false; stored 12 and hidden
                // "15" unlinks 12, assigns 15 and sets ciChanged so item 15 is linked after the
                // save.
                if (CurrentCompany.AssociatedConfigurationItem.Identifier.ToString() !=
                        uxHiddenField_ConfigurationItemIdentifier.Value)
                {
                    // A hidden value of "0" means the association was cleared, so there is nothing
                    // to link afterwards.
                    ciChanged = uxHiddenField_ConfigurationItemIdentifier.Value != "0";
                    CurrentCompany.AssociatedConfigurationItem =
                        new ConfigurationItem(int.Parse(uxHiddenField_ConfigurationItemIdentifier.Value));
                }

                //Trap if we are we adding a Child to our current company.
                var isParentChanged = CurrentCompany.LoadSpan.Parent.State == LoadSpanState.Clean;

                // Save the record to the DB
                CompanyService.Save(CurrentCompany);

                //Link the new Child to the Parent for Audit Purposes
                if(isParentChanged && !CurrentCompany.Parent.IsNew)
                {
                    // When the parent load span state read before the save says so and a parent is
                    // set, an audit entry naming this company is written against the parent.
                    var auditHistory = new CompanyAuditHistory
                                           {
                                               CreatedDate = DateTime.Now,
                                               Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                                               Entry = string.Format("- Added to Children: {0}.", CurrentCompany.Name),                                               
                                               Company = new Company(CurrentCompany.Parent.Identifier)
                                           };
                    // Saved in the same transaction, so it is rolled back with the company if a
                    // later step fails.
                    CompanyAuditHistoryService.Save(auditHistory);
                }

                // Associate the CI with our current company
                if (ciChanged)
                {
                    // Runs after CompanyService.Save so that the company identifier used for the
                    // link is the saved one, which matters for a company created by this submit.
                    var newConfigurationItem =
                        new ConfigurationItem(CurrentCompany.AssociatedConfigurationItem.Identifier)
                        {
                            AssociatedCompany =
                                new Company(CurrentCompany.Identifier)
                        };
                    ConfigurationItemService.Save(newConfigurationItem);
                }

                // Store the vendor products that were entered before the company existed
                if (isNew && uxPageView_Purchasing.Visible)
                {
                    // Vendor products entered before the company existed are moved to its
                    // identifier, only on the first save and while the purchasing view is visible.
                    uxVendorProductViewer.UpdatePreInsertVendorProducts(CurrentCompany.Identifier, EntityTypes.Company);
                }

                // Adjust the incidents of this company to the new SLA
                if (slaChanged)
                {
                    // Incident updates run inside the same transaction as the company save.
                    HandleSlaChange(CurrentCompany);
                }

                if (!CurrentCompany.PrimaryContact.IsNew)
                {
                    // The contact name box is refreshed from the saved entity's primary contact
                    // display name.
                    txtPrimaryContactName.Text = CurrentCompany.PrimaryContact.DisplayName;
                }

                // if this is a new company, and the user is coming from the customer screen, create a link between the company and the customer
                if (isNew && !string.IsNullOrEmpty(Request.QueryString["CustomerID"]))
                {
                    // When a new company is created from a customer screen, the customer named in
                    // CustomerID gets the company as its primary company if it has none, and is
                    // always added to its list of companies.
                    CustomerLoadSpan customerLoadSpans = new CustomerLoadSpan();
                    customerLoadSpans.Company.DisplayName.Load = true;
                    customerLoadSpans.Companies.DisplayName.Load = true;
                    Customer customer = CustomerService.Get(int.Parse(Request.QueryString["CustomerID"]), customerLoadSpans);

                    // update the customer's company
                    if (customer.Company.IsNew) customer.Company = new Company(CurrentCompany.Identifier, customer.Company.LoadSpan);

                    // update the customer's 'others named at company'
                    customer.Companies.Add(new Company(CurrentCompany.Identifier, customer.Companies.LoadSpan));

                    // The customer is saved in the same transaction as the company.
                    CustomerService.Save(customer);
                }

                // save custom fields
                CustomFields.SubmitCustField(CurrentCompany.Identifier.ToString(), CustomCollectionType.COMPANIES);

                // Update the History Viewer
                uxHistoryViewer.EntityIdentifier = CurrentCompany.Identifier;
                uxHistoryViewer.LoadHistory();

                // Commit happens only after every save above has succeeded.
                TransactionManager.ActiveTransaction.Commit();

                // Update the hidden ID Field with the ID
                txtID.Value = CurrentCompany.Identifier.ToString();

                // Reset the dirty flag
                txtIsGroupListDirty.Value = "false";
                // Both flags are reset so the next postback does not apply group changes to
                // customers again.
                txtApplyGroups.Value = "false";

                // Close the window, if it was clicked
                if (txtSaveAndClose.Value == Boolean.TrueString)
                {
                    // The window closes after the commit, so the saved data is in place before the
                    // page goes away.
                    Page.ClientScript.RegisterStartupScript(GetType(), "closeWindowJS",
                                                            "<script language=\"JavaScript\">self.close();</script>");
                }
                else
                {
                    // See if we have permissions to edit the new entity.
                    if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)) ||
                        CurrentCompany.PendingDeletion)
                    {
                        // After creating a company the rep may still lack the edit role, so the
                        // form and attachments become read-only.
                        SetUIReadOnly();
                        // Make the attachments readonly too
                        ifraAttachments.Attributes["src"] += "&ReadOnly=True";
                    }

                    // Recreate the custom fields to fix the update bug
                    CustomFields.ClearCustomFields();
                    // Custom fields are cleared and added again, then loaded for the saved
                    // identifier.
                    CustomFields.UseBorder = false;
                    CustomFields.AddCustomFields(CustomCollectionType.COMPANIES);
                    CustomFields.LoadCustomFields(CurrentCompany.Identifier.ToString(),
                                                  CustomCollectionType.COMPANIES);

                    // Only the page view is hidden here when there are no custom fields.
                    if (CustomFields.GetFieldCount() == 0)
                    {
                        uxPageView_CustomFields.Visible = false;
                    }

                    //Force a rebuild of the menu structure.
                    uxRadMenu.Items.Clear();
                    // The menu is rebuilt now that the company exists, so the Find menu and the
                    // items enabled only for saved companies appear.
                    InitMenus();

                    // Show the history so it can be clicked after creation.
                    uxRadTabStrip.Tabs[2].Visible = true;
                    // History becomes available after the first save; it was hidden for the new
                    // company in HandleLoad.
                    uxPageView_History.Visible = true;

                    // The asset viewer is handed the saved entity.
                    uxAssetViewer.AssetContainer = CurrentCompany;
                }
            }
            catch (DuplicateEntryException ex)
            {
                // Rollback runs only if the transaction is still active, and the exception is not
                // rethrown, so the page renders again with the entered values.
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback();

                // An alert is raised only when the exception names the duplicate;
                // JavaScriptStringEncode escapes the name before it is placed in the quoted script
                // string.
                if (ex.Parameters.Get("Name") != null)
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "duplicateEntryJS",
                                                            "<script language=\"JavaScript\">alert('A company with the name \"" +
                                                            HttpUtility.JavaScriptStringEncode(ex.Parameters.Get("Name")) + "\" already exists.')</script>");
                }
            }
            catch (Exception ex)
            {
                // Other failures roll back with the exception attached and are rethrown with the
                // original stack.
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);

                throw;
            }
        }

        protected void txtPrimaryContactID_ValueChanged(object sender, EventArgs e)
        {
            // "0" or an empty value means no contact was chosen, and the name box is then left as it is.
            if (txtPrimaryContactID.Value != "0" && txtPrimaryContactID.Value.Trim().Length > 0)
            {
                // The customer is built with a span holding only DisplayName, the one property
                // read on the next line.
                CustomerLoadSpan loadSpans = new CustomerLoadSpan(false);
                loadSpans.DisplayName.Load = true;
                Customer cust = new Customer(int.Parse(txtPrimaryContactID.Value), loadSpans);
                txtPrimaryContactName.Text = cust.DisplayName;
            }
        }

        protected void txtParentCompanyID_ValueChanged(object sender, EventArgs e)
        {
            // A literal "0" skips the lookup and leaves the name box as it is; an empty value is
            // turned into "0" first so int.Parse receives a number.
            if (txtParentCompanyID.Value != "0")
            {
                if (String.IsNullOrEmpty(txtParentCompanyID.Value))
                {
                    txtParentCompanyID.Value = "0";
                }
                // Only the display name is loaded for the parent, since it is the only property
                // shown.
                CompanyLoadSpan loadSpans = new CompanyLoadSpan(false);
                loadSpans.DisplayName.Load = true;
                Company comp = new Company(int.Parse(txtParentCompanyID.Value), loadSpans);
                txtParentCompany.Text = comp.DisplayName;
            }
        }

        /// <summary>
        /// Handle the adjustment of incident milestone definitions upon change of service level agreement.
        /// </summary>
        /// <param name="company"></param>
        protected void HandleSlaChange(Company company)
        {
            // Need to close any crack that might appear for open incidents due to SLA change, such as incident due date.
            IncidentLoadSpan loadSpans = new IncidentLoadSpan(false);
            loadSpans.CurrentSlaMatrix.LoadAllProperties();                // Usually loaded implicitly; just safety here.
            loadSpans.CurrentSlaMatrix.EffectiveSla.Name.Load = true;      // To accurately trap change of SLA even when bypassing intermediates.
            loadSpans.Number.Load = true;                                  // For knowledge of what was changed.

            // For proper rule settings.
            loadSpans.LastEscalationDate.Load = true;
            loadSpans.ModifiedBy.Load = true;
            loadSpans.ModifiedDate.Load = true;
            loadSpans.CreatedDate.Load = true;
            loadSpans.EffectiveSla.LoadAllProperties();
            loadSpans.EscalationEvent.Load = true;
            loadSpans.AutoRouteLevel.Load = true;
            loadSpans.Priority.Load = true;
            loadSpans.Company.ServiceLevelAgreement.Name.Load = true;

            loadSpans.SlaClosureNotificationStatus.Load = true;
            loadSpans.Source.Load = true;

            // For testing of missed escalation warning state.
            loadSpans.MissedEmergencyEscalationsCount.Load = true;
            loadSpans.EffectiveSla.Name.Load = true;
            
            // For the purposes of this function, limit it to open incidents.
            loadSpans.Status.Type.Load = true;
            loadSpans.Status.Label.Load = true;
            
            // For priority adjustment and rule updating.
            loadSpans.Assignee.Load = true;

            // Determine incident type to be obtained;
            var type = IncidentStatusTypes.Open;
            // The flags are combined with OR, so open and on-hold incidents are fetched.
            type = type | IncidentStatusTypes.OnHold;

            // The combined status flags fetch open and on-hold incidents for this company in one
            // call.
            var incidents = IncidentCollectionService.Get(loadSpans, type, company);

            // An incident is updated only when its company's SLA is its effective SLA, or the
            // company has no SLA, and that effective SLA differs from the one on its current SLA
            // matrix.
            foreach (Incident inc in incidents)
            {
                // Was this change due to incident's own company SLA association, or forced inheritance of this SLA
                // from other parents.
                if (inc.Company.ServiceLevelAgreement == inc.EffectiveSla || inc.Company.ServiceLevelAgreement.IsNew)
                {
                    // Was the effective SLA actually changed?
                    if (inc.EffectiveSla != inc.CurrentSlaMatrix.EffectiveSla)
                    {
                        // Mark as touched by system, since none onscreen to do it.
                        inc.ModifiedBy = new SupportRepresentative();
                        // The blank SupportRepresentative and the current time mark the incident
                        // as modified by the system.
                        inc.ModifiedDate = DateTime.Now;

                        // Flag all known escalation due dates for recalc.
                        inc.EscalationEvent = EscalationEvents.All;
                        // Each qualifying incident is saved separately inside the caller's
                        // transaction.
                        IncidentService.Save(inc);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a Int value from a Textbox, HtmlInputHidden, or Hiddenfield control.
        /// This function handles incrementing text in the System.Int32.MaxValue textbox correctly.
        /// Sets the value to Int32.MaxValue if it is greater than that, and 0 if it is missing or malformed
        /// </summary>
        /// <param name="txtIntField">ELEMENT MUST BE EITHER TEXTBOX, HTMLINPUTHIDDEN, or HIDDENFIELD</param>
        /// <returns></returns>
        private int GetIntFieldValue(Control txtIntField)
        {
            // Starts at 0 so an unrecognised control type, which leaves workingText null, yields
            // 0.
            int workingInt = 0;
            string workingText = null;

            // get the text from the control
            if (txtIntField is TextBox)
            {
                workingText = (txtIntField as TextBox).Text;
            }
            else if (txtIntField is HtmlInputHidden)
            {
                workingText = (txtIntField as HtmlInputHidden).Value;
            }
            else if (txtIntField is HiddenField)
            {
                workingText = (txtIntField as HiddenField).Value;
            }

            // TryParse sets workingInt to 0 when the text is null, blank, malformed or outside the
            // Int32 range. Example: "12" gives 12, "abc" gives 0, "99999999999" gives 0.
            Int32.TryParse(workingText, out workingInt);

            return workingInt;
        }

        protected void btnDelete_ServerClick(object sender, EventArgs e)
        {
            // Delete only acts on an existing company, and requires the delete role;
            // DenyPermission redirects otherwise.
            if (CurrentCompany != null && !CurrentCompany.IsNew)
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Delete))
                {
                    DenyPermission();
                    return;
                }

                CompanyService.Delete(CurrentCompany);
                // The script is written straight into the response to close the window after
                // deletion.
                Response.Write("<script language=\"JavaScript\">window.close()</script>");
            }
        }

        /// <summary>
        /// Clears and rebuilds the whole menu; several handlers call it because the items depend on
        /// the company's new or existing state, its configuration item and the rep's roles.
        /// </summary>
        private void InitMenus()
        {
            uxRadMenu.Items.Clear();
            InitSelectionMenu();
            InitNewMenu();
            // The Find menu is added only for a saved company.
            if (!CurrentCompany.IsNew)
                InitFindMenu();
        }

        private void InitSelectionMenu()
        {
            string name = "Selection";
            string menuClientId = uxRadMenu.ClientID;

            FenvoliaRadMenuItem selectionMenu = new FenvoliaRadMenuItem(name);
            // Save actions appear for a new company, or for an existing one when the rep has the
            // edit role, and the matching buttons are shown with them.
            if (CurrentCompany.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
            {
                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save", "javascript:handleSubmit();", name, menuClientId));
                divSaveButton.Visible = true;

                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save and Close Window", "javascript:saveAndClose();", name, menuClientId));
                divSaveAndCloseButton.Visible = true;
            }

            // Delete needs the delete role; Print is offered for any existing company.
            if (!CurrentCompany.IsNew)
            {
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Delete))
                {
                    selectionMenu.Items.Add(new FenvoliaRadMenuItem("Delete", "javascript:cSupport.doDelete();", name, menuClientId));
                }
                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:cSupport.openPrintWindow();", name, menuClientId));
                divPrintButton.Visible = true;
            }

            // Add a divider, if needed.
            if (selectionMenu.Items.Count > 0)
            {
                // A separator is added only when items precede it, so the menu never starts with a
                // divider.
                selectionMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
            }

            // Close Window is always present.
            selectionMenu.Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", name, menuClientId));

            uxRadMenu.Items.Add(selectionMenu);
        }

        private void InitNewMenu()
        {
            string name = "New";
            string menuClientId = uxRadMenu.ClientID;

            FenvoliaRadMenuItem newMenu = new FenvoliaRadMenuItem(name);

            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
            {
                // Opens a blank company page in a new window.
                newMenu.Items.Add(new FenvoliaRadMenuItem("Company...", "javascript:cSupport.openWindow('default.aspx', '795', '558', '', false, false, true, false, false, false, true)", name, menuClientId));

                // The customer URL reads the company identifier from the hidden ID field in the
                // browser; the item is disabled until the company has been saved.
                var customer = new FenvoliaRadMenuItem("Customer...",
                    "javascript:cSupport.openWindow('../Customer/default.aspx?Company=' + $('#' + txtID_ClientID).val(), '1050', '558', '', false, false, true, false, false, false, true)", name, menuClientId) {Enabled = !CurrentCompany.IsNew};
                newMenu.Items.Add(customer);

                divNewCompanyButton.Visible = true;
            }

            // Incident creation needs incidents licensed and the incident create role.
            if (!SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
            {
                newMenu.Items.Add(new FenvoliaRadMenuItem("Incident...", "javascript:window.open('../Incident/default.aspx')", name, menuClientId));
            }

            // Service Contracts
            if (!SysConfig.License.IsAssetManagementOnly && SysConfig.Global.UseServiceContracts && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_New))
            {
                // The company identifier is passed to the service contract page only for a saved
                // company.
                string compid = "";
                if (!CurrentCompany.IsNew)
                {
                    compid = "?CompanyID=" + CurrentCompany.Identifier;
                }
                newMenu.Items.Add(new FenvoliaRadMenuItem("Service Contract...", "javascript:window.open('../ServiceContract/default.aspx" + compid + "')", name, menuClientId));
            }

            // Configuration Item
            if (SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Create))
            {
                // The configuration item entry is enabled only for a saved company that has no
                // associated item yet.
                var associatedItem = new FenvoliaRadMenuItem("Associated Configuration Item...",
                                                        string.Format("javascript:window.open('../ConfigurationItem/default.aspx?CompanyID={0}')",
                                                                      CurrentCompany.Identifier),
                                                        name, menuClientId)
                {
                    Enabled = !CurrentCompany.IsNew && CurrentCompany.AssociatedConfigurationItem.IsNew
                };
                newMenu.Items.Add(associatedItem);
            }

            // Go render the controls, if needed.
            if (newMenu.Items.Count > 0)
            {
                uxRadMenu.Items.Add(newMenu);
            }
        }

        private void InitFindMenu()
        {
            string name = "Find";
            string menuClientId = uxRadMenu.ClientID;

            FenvoliaRadMenuItem findMenu = new FenvoliaRadMenuItem(name);

            // The incidents submenu is skipped in asset-management-only mode.
            if (!SysConfig.License.IsAssetManagementOnly)
            {
                FenvoliaRadMenuItem findIncidentsMenu = new FenvoliaRadMenuItem("Incidents");
                findIncidentsMenu.Items.Add(GetFindIncidentsSubMenu(IncidentStatusTypes.Open, name, menuClientId));
                findIncidentsMenu.Items.Add(GetFindIncidentsSubMenu(IncidentStatusTypes.Closed, name, menuClientId));
                findIncidentsMenu.Items.Add(GetFindAllIncidentsSubMenu(name, menuClientId));
                findMenu.Items.Add(findIncidentsMenu);
            }

            if (SysConfig.Asset.Enabled)
            {
                // Assets for Company is offered only when the asset module is enabled.
                findMenu.Items.Add(new FenvoliaRadMenuItem("Assets for Company...", "javascript:viewAssetsForCompany();", name, menuClientId));
            }

            findMenu.Items.Add(new FenvoliaRadMenuItem("Correspondence for Company...", "javascript:viewCorrespondenceForCompany();", name, menuClientId));
            // Correspondence and customer searches are always offered for a saved company.
            findMenu.Items.Add(new FenvoliaRadMenuItem("Customers for Company...", "javascript:viewCustomersForCompany();", name, menuClientId));

            uxRadMenu.Items.Add(findMenu);
        }

        private FenvoliaRadMenuItem GetFindIncidentsSubMenu(IncidentStatusTypes statusType, string rootText, string menuClientId)
        {
            // The enum name is shown as text and its numeric value is passed to the client-side
            // search.
            return GetFindIncidentsSubMenu(statusType.ToString(), ((int)statusType).ToString(), rootText, menuClientId);
        }

        private FenvoliaRadMenuItem GetFindAllIncidentsSubMenu(string rootText, string menuClientId)
        {
            // "All" is shown and "ALL" is passed as the status.
            return GetFindIncidentsSubMenu("All", "ALL", rootText, menuClientId);
        }

        private FenvoliaRadMenuItem GetFindIncidentsSubMenu(string displayName, string status, string rootText, string menuClientId)
        {
            // Builds the item that calls viewIncidentsForCompany with the status string quoted as
            // its argument.
            return new FenvoliaRadMenuItem(displayName + " Incidents For Company", "javascript:viewIncidentsForCompany('" + status + "');", rootText, menuClientId);
        }

        private void DenyPermission()
        {
            // Passing true ends the response, so code after a DenyPermission call in the same
            // request does not run.
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Event method to update the history for entity, if needed.
        /// </summary>
        protected void uxVendorProductViewer_Update_History()
        {
            // Refreshes the history view after the vendor product viewer reports a change.
            uxHistoryViewer.LoadHistory();
        }

        /// <summary>
        /// Enables alt-<section #> accessKey shortcuts for Company Detail tab sections.
        /// </summary>
        private void AdjustSectionAccessKeys()
        {
            // Add shortcut keys (Q, W) to access sections 11, 12.
            int counter = 0;        // Number of visible sections, for shortcut key naming.

            // Hidden tabs are skipped, so keys follow the order of visible tabs. Example: with
            // tabs 2 and 5 hidden, the seventh tab in the strip gets key "5"; the tenth visible
            // tab gets "0", the eleventh "Q", the twelfth "W", and any after that get no key.
            foreach (Telerik.Web.UI.RadTab tab in uxRadTabStrip.Tabs)
            {
                if (tab.Visible)
                {
                    counter++;

                    if (counter < 10)
                    {
                        tab.AccessKey = counter.ToString();
                    }
                    else if (counter == 10)
                    {
                        tab.AccessKey = "0";
                    }
                    else if (counter == 11)
                    {
                        tab.AccessKey = "Q";
                    }
                    else if (counter == 12)
                    {
                        tab.AccessKey = "W";
                    }
                }
            }
        }

        protected void uxLinkButton_ViewCompanyStructure_Click(object sender, EventArgs e)
        {
            // The dialog receives both the current company and its root company.
            uxCompanyStructureDialog.ShowCompanyStructureDialog(CurrentCompany, CurrentCompany.Root);
        }
    }
}
