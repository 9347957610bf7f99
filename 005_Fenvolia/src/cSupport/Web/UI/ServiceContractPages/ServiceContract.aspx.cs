/*
 * Code-behind for a service contract page that keeps seven selection lists (companies, assets, and
 * customer, company and representative contacts) across postbacks. Only their integer identifiers
 * are stored in ViewState, and the entities are reloaded through the matching collection service
 * with a load span on the next postback. Page_Load loads the custom-number configuration and
 * applies system configuration to tabs and option lists. It then either handles the postback or
 * runs the first-load routines, and calls InitializeUI in both cases. The edit permission is
 * worked out at most once per request from PreviousStatus and the current representative's roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
	public partial class Default : LicensedPageBase
	{
		#region Properties

		/// <summary>
		/// Companies for the page, cached in a field for the rest of the request and persisted as a
		/// List&lt;int&gt; of identifiers under the "CurrentCompanies" ViewState key; the other six
		/// collection properties below follow the same pattern, each with its own key, fields and
		/// load span.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public CompanyCollection CurrentCompanies
        {
            get
            {
                // The field is filled at most once per request and every later read returns the
                // same instance, so items added to or removed from it are not written back to
                // ViewState unless a collection is assigned through the setter.
                if (_currentCompanies == null)
                {
                    // On the first request ViewState is ignored; on a postback the entities are
                    // fetched only when a non-empty identifier list is stored, e.g. a stored [4,
                    // 9] becomes one service call for identifiers 4 and 9.
                    if (Page.IsPostBack
                        && ViewState["CurrentCompanies"] is List<int>
                        && (ViewState["CurrentCompanies"] as List<int>).Count > 0)
                    {
						// Marks which company fields and primary-contact fields the load span
						// requests with each company.
						CompanyLoadSpan load = new CompanyLoadSpan();
                        load.Name.Load = true;
                        load.Phone.Load = true;
                        load.PrimaryContact.DisplayName.Load = true;
                        load.PrimaryContact.EmailAddress.Load = true;
						_currentCompanies = CompanyCollectionService.Get((ViewState["CurrentCompanies"] as List<int>).ToArray(), load);
                    }


                    // Covers the first request, a missing or empty ViewState list, and a null
                    // result from the service: an empty collection is used and a fresh empty
                    // identifier list replaces whatever was stored.
                    if (_currentCompanies == null)
                    {
							_currentCompanies = new CompanyCollection();
							_currentCompaniesList = new List<int>();
						ViewState["CurrentCompanies"] = _currentCompaniesList;
                    }
                }

                return _currentCompanies;
            }
            // Rebuilds the identifier list from scratch in the collection's order, so the
            // ViewState entry mirrors the last assignment, duplicates included; the assigned value
            // must not be null because the foreach reads it directly.
            set
            {
                _currentCompanies = value;
				_currentCompaniesList = new List<int>();

                foreach (Company company in _currentCompanies)
                {
					_currentCompaniesList.Add(company.Identifier);
                }
				ViewState["CurrentCompanies"] = _currentCompaniesList;
            }
        }

		/// <summary>
		/// Same caching and ViewState scheme as CurrentCompanies under "CurrentAssets"; the load
		/// span also requests the nested Type.Type field.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public AssetCollection CurrentAssets
        {
            get
            {
                if (_currentAssets == null)
                {
                    if (Page.IsPostBack
                        && ViewState["CurrentAssets"] is List<int>
                        && (ViewState["CurrentAssets"] as List<int>).Count > 0)
                    {
						AssetLoadSpan load = new AssetLoadSpan();
                        load.Name.Load = true;
                        load.SerialNumber.Load = true;
                        load.TagNumber.Load = true;
                        load.Type.Type.Load = true;
						_currentAssets = AssetCollectionService.Get((ViewState["CurrentAssets"] as List<int>).ToArray(), load);
                    }


                    if (_currentAssets == null)
                    {
							_currentAssets = new AssetCollection();
							_currentAssetsList = new List<int>();
						ViewState["CurrentAssets"] = _currentAssetsList;
                    }
                }

                return _currentAssets;
            }
            set
            {
                _currentAssets = value;
				_currentAssetsList = new List<int>();

                foreach (Asset Asset in _currentAssets)
                {
					_currentAssetsList.Add(Asset.Identifier);
                }
				ViewState["CurrentAssets"] = _currentAssetsList;
            }
        }

		/// <summary>
		/// Customer internal contacts under "CurrentCustomerInternalContacts"; they share their
		/// load span settings with the external list below, but each list has its own key and
		/// fields, so the two selections stay independent.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public CustomerCollection CurrentCustomerInternalContacts
        {
            get
            {
                if (_currentCustomerInternalContacts == null)
                {
                    if (Page.IsPostBack
                        && ViewState["CurrentCustomerInternalContacts"] is List<int>
                        && (ViewState["CurrentCustomerInternalContacts"] as List<int>).Count > 0)
                    {
						CustomerLoadSpan load = new CustomerLoadSpan();
                        load.DisplayName.Load = true;
                        load.EmailAddress.Load = true;
                        load.Company.Name.Load = true;
                        load.Phone.Load = true;
						_currentCustomerInternalContacts = CustomerCollectionService.Get((ViewState["CurrentCustomerInternalContacts"] as List<int>).ToArray(), load);
                    }


                    if (_currentCustomerInternalContacts == null)
                    {
							_currentCustomerInternalContacts = new CustomerCollection();
							_currentCustomerInternalContactsList = new List<int>();
						ViewState["CurrentCustomerInternalContacts"] = _currentCustomerInternalContactsList;
                    }
                }

                return _currentCustomerInternalContacts;
            }
            set
            {
                _currentCustomerInternalContacts = value;
				_currentCustomerInternalContactsList = new List<int>();

                foreach (Customer Customer in _currentCustomerInternalContacts)
                {
					_currentCustomerInternalContactsList.Add(Customer.Identifier);
                }
				ViewState["CurrentCustomerInternalContacts"] = _currentCustomerInternalContactsList;
            }
        }


		/// <summary>
		/// External customer contacts; identical to the internal list apart from the ViewState key
		/// and backing fields.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public CustomerCollection CurrentCustomerExternalContacts
        {
            get
            {
                if (_currentCustomerExternalContacts == null)
                {
                    if (Page.IsPostBack
                        && ViewState["CurrentCustomerExternalContacts"] is List<int>
                        && (ViewState["CurrentCustomerExternalContacts"] as List<int>).Count > 0)
                    {
						CustomerLoadSpan load = new CustomerLoadSpan();
						load.DisplayName.Load = true;
						load.EmailAddress.Load = true;
						load.Company.Name.Load = true;
						load.Phone.Load = true;
						_currentCustomerExternalContacts = CustomerCollectionService.Get((ViewState["CurrentCustomerExternalContacts"] as List<int>).ToArray(), load);
                    }


                    if (_currentCustomerExternalContacts == null)
                    {
							_currentCustomerExternalContacts = new CustomerCollection();
							_currentCustomerExternalContactsList = new List<int>();
						ViewState["CurrentCustomerExternalContacts"] = _currentCustomerExternalContactsList;
                    }
                }

                return _currentCustomerExternalContacts;
            }
            set
            {
                _currentCustomerExternalContacts = value;
				_currentCustomerExternalContactsList = new List<int>();

                foreach (Customer Customer in _currentCustomerExternalContacts)
                {
					_currentCustomerExternalContactsList.Add(Customer.Identifier);
                }
				ViewState["CurrentCustomerExternalContacts"] = _currentCustomerExternalContactsList;
            }
        }

		/// <summary>
		/// Companies chosen as internal contacts; unlike CurrentCompanies, its load span does not
		/// request Phone.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public CompanyCollection CurrentCompanyInternalContacts
        {
            get
            {
                if (_currentCompanyInternalContacts == null)
                {
                    if (Page.IsPostBack
                        && ViewState["CurrentCompanyInternalContacts"] is List<int>
                        && (ViewState["CurrentCompanyInternalContacts"] as List<int>).Count > 0)
                    {
						CompanyLoadSpan load = new CompanyLoadSpan();
                        load.Name.Load = true;
                        load.PrimaryContact.EmailAddress.Load = true;
                        load.PrimaryContact.DisplayName.Load = true;
						_currentCompanyInternalContacts = CompanyCollectionService.Get((ViewState["CurrentCompanyInternalContacts"] as List<int>).ToArray(), load);
                    }


                    if (_currentCompanyInternalContacts == null)
                    {
							_currentCompanyInternalContacts = new CompanyCollection();
							_currentCompanyInternalContactsList = new List<int>();
						ViewState["CurrentCompanyInternalContacts"] = _currentCompanyInternalContactsList;
                    }
                }

                return _currentCompanyInternalContacts;
            }
            set
            {
                _currentCompanyInternalContacts = value;
				_currentCompanyInternalContactsList = new List<int>();

                foreach (Company Company in _currentCompanyInternalContacts)
                {
					_currentCompanyInternalContactsList.Add(Company.Identifier);
                }
				ViewState["CurrentCompanyInternalContacts"] = _currentCompanyInternalContactsList;
            }
        }

		/// <summary>
		/// External company contacts, loaded with the same span as the internal company contacts
		/// but under their own ViewState key.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public CompanyCollection CurrentCompanyExternalContacts
        {
            get
            {
                if (_currentCompanyExternalContacts == null)
                {
                    if (Page.IsPostBack
                        && ViewState["CurrentCompanyExternalContacts"] is List<int>
                        && (ViewState["CurrentCompanyExternalContacts"] as List<int>).Count > 0)
                    {
						CompanyLoadSpan load = new CompanyLoadSpan();
                        load.Name.Load = true;
                        load.PrimaryContact.EmailAddress.Load = true;
                        load.PrimaryContact.DisplayName.Load = true;
						_currentCompanyExternalContacts = CompanyCollectionService.Get((ViewState["CurrentCompanyExternalContacts"] as List<int>).ToArray(), load);
                    }


                    if (_currentCompanyExternalContacts == null)
                    {
							_currentCompanyExternalContacts = new CompanyCollection();
							_currentCompanyExternalContactsList = new List<int>();
						ViewState["CurrentCompanyExternalContacts"] = _currentCompanyExternalContactsList;
                    }
                }

                return _currentCompanyExternalContacts;
            }
            set
            {
                _currentCompanyExternalContacts = value;
				_currentCompanyExternalContactsList = new List<int>();

                foreach (Company Company in _currentCompanyExternalContacts)
                {
					_currentCompanyExternalContactsList.Add(Company.Identifier);
                }
				ViewState["CurrentCompanyExternalContacts"] = _currentCompanyExternalContactsList;
            }
        }

		/// <summary>
		/// Support representatives chosen as internal contacts, kept under
		/// "CurrentRepInternalContacts".
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public SupportRepresentativeCollection CurrentRepInternalContacts
        {
            get
            {
                if (_currentRepInternalContacts == null)
                {
                    if (Page.IsPostBack
                        && ViewState["CurrentRepInternalContacts"] is List<int>
                        && (ViewState["CurrentRepInternalContacts"] as List<int>).Count > 0)
                    {
						SupportRepresentativeLoadSpan load = new SupportRepresentativeLoadSpan();
                        // The chained assignment sets both the email and the display name flags to
                        // true.
                        load.DisplayName.Load = load.EmailAddress.Load = true;
						_currentRepInternalContacts = SupportRepresentativeCollectionService.Get((ViewState["CurrentRepInternalContacts"] as List<int>).ToArray(), load);
                    }


                    if (_currentRepInternalContacts == null)
                    {
							_currentRepInternalContacts = new SupportRepresentativeCollection();
							_currentRepInternalContactsList = new List<int>();
						ViewState["CurrentRepInternalContacts"] = _currentRepInternalContactsList;
                    }
                }

                return _currentRepInternalContacts;
            }
            set
            {
                _currentRepInternalContacts = value;
				_currentRepInternalContactsList = new List<int>();

                foreach (SupportRepresentative SupportRepresentative in _currentRepInternalContacts)
                {
					_currentRepInternalContactsList.Add(SupportRepresentative.Identifier);
                }
				ViewState["CurrentRepInternalContacts"] = _currentRepInternalContactsList;
            }
        }

		/// <summary>
		/// External representative contacts; same scheme and load span as the internal
		/// representatives.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public SupportRepresentativeCollection CurrentRepExternalContacts
        {
            get
            {
                if (_currentRepExternalContacts == null)
                {
                    if (Page.IsPostBack
                        && ViewState["CurrentRepExternalContacts"] is List<int>
                        && (ViewState["CurrentRepExternalContacts"] as List<int>).Count > 0)
                    {
						SupportRepresentativeLoadSpan load = new SupportRepresentativeLoadSpan();
                        load.DisplayName.Load = load.EmailAddress.Load = true;
						_currentRepExternalContacts = SupportRepresentativeCollectionService.Get((ViewState["CurrentRepExternalContacts"] as List<int>).ToArray(), load);
                    }


                    if (_currentRepExternalContacts == null)
                    {
							_currentRepExternalContacts = new SupportRepresentativeCollection();
							_currentRepExternalContactsList = new List<int>();
						ViewState["CurrentRepExternalContacts"] = _currentRepExternalContactsList;
                    }
                }

                return _currentRepExternalContacts;
            }
            set
            {
                _currentRepExternalContacts = value;
				_currentRepExternalContactsList = new List<int>();

                foreach (SupportRepresentative SupportRepresentative in _currentRepExternalContacts)
                {
					_currentRepExternalContactsList.Add(SupportRepresentative.Identifier);
                }
				ViewState["CurrentRepExternalContacts"] = _currentRepExternalContactsList;
            }
        }

        /// <summary>
        /// Evaluated once per request: after allowEditLoaded is set, a later change to
        /// PreviousStatus or roles has no effect on the result.
        /// </summary>
        private bool AllowEdit
        {
            get
            {
                // PreviousStatus must be non-null by the first read, since its Type is used
                // without a check.
                if (!allowEditLoaded)
                {
                    // The edit flag becomes false if the contract was closed and the rep lacks the
                    // close role, or if it expired and the rep lacks the edit-expired role. Otherwise
                    // the field's existing value is returned.
                    if ((PreviousStatus.Type == ServiceContractStatusTypes.Closed && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Change_Status))
                        || (PreviousStatus.Type == ServiceContractStatusTypes.Expired && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Expired_Contracts)))
                    {
                        _allowEdit = false;
                    }
                    allowEditLoaded = true;
                }
                return _allowEdit;
            }
        }


        /// <summary>
        /// Plain wrapper over _previousStatus; AllowEdit depends on it, so it must be set before
        /// that property is first used.
        /// </summary>
        private ServiceContractStatus PreviousStatus
        {
            get { return _previousStatus; }
            set { _previousStatus = value; }
        }
        #endregion

		#region Event Handlers
        /// <summary>
        /// Runs the configuration step on every request, then splits into the postback and
        /// first-load paths, and calls InitializeUI last on both.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The custom-number configuration is fetched before UpdateUIFromConfig because that
            // method reads customNumberConfig to decide which alternate-number controls show.
            customNumberConfig = ServiceContractCustomNumberConfigService.Get(1, new ServiceContractCustomNumberConfigLoadSpan(true));
            uxLabelAlternateNumber.Text = customNumberConfig.CustomLabel + ":";
            UpdateUIFromConfig();

            uxHistoryViewer.EntityType = Fenvolia.cSupport.Enums.SupportedHistoryEntities.ServiceContract;

            if (Page.IsPostBack)
            {
				HandlePostBack();
                // Postbacks only: the script is registered under the key resizeServiceContract, so
                // a second registration with the same type and key is ignored.
                ScriptManager.RegisterClientScriptBlock(base.Page, GetType(), "resizeServiceContract", "resizeServiceContract();", true);
            }
            else
            {
				HandleLoad();
                LoadCustomersCompaniesAndAssets();
                LoadContacts();
            }

            InitializeUI();
		}
		#endregion

        /// <summary>
        /// Applies SysConfig settings to controls: the custom-fields tab, the history option
        /// offset, the duration entity and count-type lists, and the alternate-number fields.
        /// </summary>
        private void UpdateUIFromConfig()
        {
            if (SysConfig.ServiceContract.UseCustomFields)
            {
                // Tab index 5 is paired with the custom-fields page view; an empty or null
                // configured name falls back to "Custom".
                this.uxRadTabStrip.Tabs[5].Text = string.IsNullOrEmpty(SysConfig.ServiceContract.CustomFieldsTabName) ? "Custom" : SysConfig.ServiceContract.CustomFieldsTabName;
            }
            else
            {
                this.uxRadTabStrip.Tabs[5].Visible = false;
                this.uxPageView_CustomFields.Visible = false;
            }
            this.AdjustTabAccessKeys();

            // x moves the history extender up by 20.7 per check box item, but only for a vertical
            // layout; for three items x is -62.1, which Convert.ToInt32 rounds to -62, while a
            // horizontal list leaves the offset at 0.
            double x = 0;
            if (this.uxHistoryOptionsChkList.RepeatDirection == RepeatDirection.Vertical)
            {
                foreach (ListItem li in this.uxHistoryOptionsChkList.Items)
                {
                    x -= 20.7;
                    // The onclick handler is attached only in the vertical layout, inside the same
                    // loop that sums the offset.
                    li.Attributes["onclick"] = "WorkItem.handleHistoryViewChange(this);";
                }
            }

            this.historyExtender.OffsetY = Convert.ToInt32(x);

            // The Changes option is dropped unless both the global change-management switch and
            // the service contract's changes switch are on; FindByValue returns null when the item
            // is absent, so the removal is guarded.
            if (!SysConfig.Global.UseChangeManagement || !SysConfig.ServiceContract.UseWithChanges)
            {
                ListItem changes = this.uxCheckBoxList_DurationEntitySelection.Items.FindByValue(DurationCountType.Changes.ToString());
                if (changes != null)
                {
                    this.uxCheckBoxList_DurationEntitySelection.Items.Remove(changes);
                }
            }

            // Likewise, the Incidents option is dropped when service contracts are not used with
            // incidents.
            if (!SysConfig.ServiceContract.UseWithIncidents)
            {
                ListItem incidents = this.uxCheckBoxList_DurationEntitySelection.Items.FindByValue(DurationCountType.Incidents.ToString());
                if (incidents != null)
                {
                    this.uxCheckBoxList_DurationEntitySelection.Items.Remove(incidents);
                }
            }

            // With no entity options left, the count type with value "1" is removed and the first
            // remaining count type is selected; this requires at least one other count type to
            // remain, or Items[0] throws.
            if (this.uxCheckBoxList_DurationEntitySelection.Items.Count == 0)
            {
                // Selection is cleared first so that only the item selected below ends up
                // selected.
                this.uxRadioButtonList_DurationCountType.ClearSelection();

                ListItem client = this.uxRadioButtonList_DurationCountType.Items.FindByValue("1");
                if (client != null)
                {
                    this.uxRadioButtonList_DurationCountType.Items.Remove(client);
                }
                this.uxRadioButtonList_DurationCountType.Items[0].Selected = true;
            }

            // When the custom number is enabled, auto-generation shows the read-only label and
            // hides the text box, and manual entry does the reverse.
            if (customNumberConfig.Enable)
            {
                uxDivAlternateNumber.Style.Add("display", "inline");
                uxLabelAlternateNumberReadOnly.Visible = customNumberConfig.AutoGenerate;
                uxTextBoxCustomNumber.Visible = !customNumberConfig.AutoGenerate;
                // Written as lowercase "true" or "false"; it is "true" only for manually entered
                // numbers that are required on save.
                uxHiddenField_RequireCustomNumberOnSave.Value = (!customNumberConfig.AutoGenerate && customNumberConfig.RequireOnSave).ToString().ToLower();
            }
            else
            {
                // When disabled, only the container is hidden; the label, text box and hidden
                // field are not changed here.
                uxDivAlternateNumber.Style.Add("display", "none");
            }
        }
	}
}
