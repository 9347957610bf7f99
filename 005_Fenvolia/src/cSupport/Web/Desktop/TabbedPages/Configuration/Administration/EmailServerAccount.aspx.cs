/*
 * Drives an admin page that creates or edits an inbound email account: its mail server connection,
 * how incoming mail becomes incidents, and its outbound reply settings. On the first request,
 * Page_Load reads an optional numeric ID from the query string, fills the status list, and, for an
 * existing account, copies every stored field into the controls through Load_Existing. The
 * account's identifier travels between requests in uxHiddenField_Identifier, which
 * SaveEmailAccount, the inbox preview and the password handlers read. Submit_OnClick calls
 * SaveEmailAccount, which checks the required inputs in a fixed order, copies the controls back
 * onto the entity, saves it, and then returns to the account list. Other handlers toggle the
 * mapping selector, the inbox preview and the routing key list.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using Fenvolia.cSupport.Entities;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Web.UI;

using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Group = Fenvolia.cSupport.Entities.Group;
using Location = Fenvolia.cSupport.Entities.Location;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration
{
    public partial class EmailAccountPage : LicensedPageBase
    {
        /// <summary>
        /// Set only on the first request, from the query string, and not kept across postbacks.
        /// Later handlers read the identifier back from uxHiddenField_Identifier instead.
        /// </summary>
        int _emailServerAccountIdentifier;

        /// <summary>
        /// Runs the first-request setup, either loading an existing account or setting defaults for
        /// a new one. On every postback it also keeps typed passwords and the owner label in step
        /// with the posted values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["ID"]))
                {
                    try
                    {
                        // A non-numeric ID such as "abc" throws FormatException. The catch then
                        // returns before anything is loaded or the hidden identifier is written.
                        // Note that an ID of "0" or a negative number still parses and reaches
                        // Load_Existing, which ignores it.
                        _emailServerAccountIdentifier = int.Parse(Request.QueryString["ID"]);
                    }
                    catch (FormatException)
                    {
                        _emailServerAccountIdentifier = 0;
                        return; 
                    }

                    // The status list has to be bound before Load_Existing, because Load_Existing
                    // selects the account's stored status in it.
                    LoadDefaultIncidentStatus(ddlDefaultEmailIncidentStatus);
                    Handle_ShowOrHide_Mapping();
                    
                    Load_Existing();

                    uxHiddenField_Identifier.Value = _emailServerAccountIdentifier.ToString();
                }
                else
                {
                    LoadDefaultIncidentStatus(ddlDefaultEmailIncidentStatus);
					// A new account starts with both radio lists on the item whose value is "0",
					// which Load_Existing reads as route method None and as no SSL.
					SetSelectedRadioButton(rbRouteMethod, "0");
                    SetSelectedRadioButton(rbUseSSL, "0");
                    Handle_ShowOrHide_Mapping();
                }

                // The owner label mirrors the posted display value in the hidden field on every
                // request, so it shows the current choice even when that choice changed without a
                // server round trip.
                lblDefaultEmailOwnerValue.Text = txtDefaultEmailOwnerDisplay.Value;

                // Queues calls to client-side functions after the page loads, so the dependent
                // SMTP fields match the radio selections that were just set.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "emailOutBound1", "useSMTPAuthentication_onClick();", true);
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "emailOutBound2", "useLocalIISSMTP_onClick();", true);

                // The options for appending addresses are rendered only when
                // SysConfig.Global.OthersToNotifyEnabled is true.
                uxPlaceHolder_OTNOptions.Visible = SysConfig.Global.OthersToNotifyEnabled;
            }

            if (this.Page.IsPostBack)
            {
                lblDefaultEmailOwnerValue.Text =  txtDefaultEmailOwnerDisplay.Value;

                // Typed passwords are copied into hidden fields here.
                // uxTextBox_txtPasswordDisplay_PreRender later writes them back as the textboxes'
                // value attribute, so the text survives the postback round trip.
                if (!string.IsNullOrEmpty(txtPasswordDisplay.Text))
                {
                    txtPasswordDisplayHidden.Value = txtPasswordDisplay.Text;
                }

                if (!string.IsNullOrEmpty(txtOutboundMailPassword.Text))
                {
                    txtOutboundPasswordHidden.Value = txtOutboundMailPassword.Text;
                }
            }
        }

        /// <summary>
        /// Copies one stored account into the controls. It does nothing unless the identifier is
        /// positive.
        /// </summary>
        private void Load_Existing()
        {
            if (_emailServerAccountIdentifier > 0)
            {
                // The span is told to load the related owner, owner group, status, mapping (with
                // its urgency and impact) and routing entities in full. The display code below
                // needs their names.
                var lsa = new EmailServerAccountLoadSpan(true);

                lsa.DefaultMapping.LoadAllProperties();

                lsa.DefaultMapping.Urgency.LoadAllProperties();
                lsa.DefaultMapping.Impact.LoadAllProperties();

                lsa.DefaultOwner.LoadAllProperties();
                lsa.DefaultOwnerGroup.LoadAllProperties();
                lsa.DefaultStatus.LoadAllProperties();

                lsa.RouteGroup.LoadAllProperties();
                lsa.RouteLocation.LoadAllProperties();

                EmailServerAccount emailServerAccount = EmailServerAccountService.Get(_emailServerAccountIdentifier, lsa);

                txtAccountName.Text = emailServerAccount.Name;

                SetSelectedRadioButton(rbEmailAccountsActive, emailServerAccount.Active ? "1" : "0");

                // POP3 maps to radio value "0". Every other protocol maps to "1".
                if (emailServerAccount.AccessProtocol == EmailAccessProtocol.POP3)
                {
                    SetSelectedRadioButton(rbMailServerAccessProtocol, "0");
                }
                else
                {
                    SetSelectedRadioButton(rbMailServerAccessProtocol, "1");
                }

                SetSelectedRadioButton(rbUseSSL, emailServerAccount.UseSSL ? "1" : "0");

                txtMailServerName.Text = emailServerAccount.ServerName;
                txtMailUserName.Text = emailServerAccount.Username;
                // For an existing account the password box is hidden and a link is shown instead.
                // SaveEmailAccount writes passwords only for new accounts, so stored passwords are
                // not changed by this page.
                txtPasswordDisplay.Visible = false;
                hlMailPassword.Visible = true;

                txtMailServerPortNumber.Text = emailServerAccount.PortNumber.ToString();

                // The timeout is stored in seconds and shown in minutes using integer division.
                // For example, 300 shows as 5 and 90 shows as 1. SaveEmailAccount multiplies by
                // 60, so an entry of 2.5 is saved as 150.
                txtMailTimeout.Text = (emailServerAccount.ConnectionTimeout / 60).ToString();

                SetSelectedRadioButton(uxRadioButtonList_AttachAlternateVersion, emailServerAccount.AttachAlternateVersion ? "1" : "0" );

                if (emailServerAccount.DefaultOwner.Identifier > 0)
                {
                    txtDefaultEmailOwnerID.Value = emailServerAccount.DefaultOwner.Identifier.ToString();
                }

                if (emailServerAccount.DefaultOwnerGroup.Identifier > 0)
                {
                    txtDefaultEmailOwnerGroupID.Value = emailServerAccount.DefaultOwnerGroup.Identifier.ToString();
                }

                // The display text is "First Last - GroupName" when a group is set, and just
                // "First Last" otherwise. Nothing is written when there is no owner.
                if (emailServerAccount.DefaultOwner.Identifier > 0)
                {
                    if (emailServerAccount.DefaultOwnerGroup.Identifier > 0)
                    {
                        string out_String = string.Concat(emailServerAccount.DefaultOwner.FirstName, " ", emailServerAccount.DefaultOwner.LastName, " - ", emailServerAccount.DefaultOwnerGroup.Name);
                        txtDefaultEmailOwnerDisplay.Value = out_String;
                        lblDefaultEmailOwnerValue.Text = out_String;
                    }
                    else
                    {
                        txtDefaultEmailOwnerDisplay.Value = emailServerAccount.DefaultOwner.FirstName + " " + emailServerAccount.DefaultOwner.LastName;
                        lblDefaultEmailOwnerValue.Text = emailServerAccount.DefaultOwner.FirstName + " " + emailServerAccount.DefaultOwner.LastName;
                    }
                }

                ddlDefaultEmailIncidentStatus.SelectedIncidentStatus = emailServerAccount.DefaultStatus;

                // The mapping controls are filled only when mapping is enabled. Otherwise the
                // priority drop-down is used.
                if (SysConfig.Incident.Features.MappingEnabled)
                {
                    UpdateDefaultEmailMappingLabels(emailServerAccount.DefaultMapping);
                    uxMappingSelect_DefaultEmailMapping.SelectedMapping = emailServerAccount.DefaultMapping;
                }

                SetSelectedRadioButton(rbIncludeSubject, emailServerAccount.IncludeSubject ? "1" : "0");
                SetSelectedRadioButton(rbIncludeBody, emailServerAccount.IncludeBody ? "1" : "0");

                // This relies on the priority drop-down's item order matching the numeric values
                // of IncidentPriority.
                ddlEmailPriority.SelectedIndex = (int)emailServerAccount.DefaultPriority;

                SetSelectedRadioButton(rbApproveNewCustomerEudAccess, emailServerAccount.EnableEUDAccess ? "1" : "0");

                SetSelectedRadioButton(rbEmailIncidentUpdateEnabled, emailServerAccount.UpdateHistoryOnExistingWorkItem ? "1" : "0");
                SetSelectedRadioButton(rbEmailSendIncidentUpdateNotifToSender, emailServerAccount.SendIncidentUpdateNotificationToSender ? "1" : "0");
                SetSelectedRadioButton(rbEmailSendIncidentUpdateNotifToAssignee, emailServerAccount.SendIncidentUpdateNotificationToAssignee ? "1" : "0");

                SetSelectedRadioButton(uxRadioButtonList_AppendAddressesToOTN, emailServerAccount.AppendAdditionalAddressesToOTN ? "1" : "0");

                txtEmailNotifyAddress.Text = emailServerAccount.OutboundReplyToAddress.ToString();

                SetSelectedRadioButton(rbUseLocalIISSMTP, emailServerAccount.OutboundUseLocalSMTP ? "1" : "0");

                txtOutboundMailServer.Text = emailServerAccount.OutboundMailServer;
                txtOutboundMailPortNumber.Text = emailServerAccount.OutboundPortNumber.ToString();

                SetSelectedRadioButton(rbOutboundMailUseSMTPAuthentication, emailServerAccount.OutboundUseSMTPAuthentication ? "1" : "0");

                txtOutboundMailUserName.Text = emailServerAccount.OutboundUsername;

                // The radio item values are the numeric values of the encryption type enum.
                SetSelectedRadioButton(rbOutboundMailConnectionEncryptionType, ((int)emailServerAccount.OutboundMailConnectionEncryptionType).ToString());

                txtOutboundMailPassword.Visible = false;
                hlOutboundMailPassword.Visible = true;

                //Register start up script to handle UI
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "pageLoad1", "emailIncidentUpdateEnabled_onClick();", true); 

                // None selects item "0", and any other method selects its own numeric value. Both
                // branches select by value.
                if (emailServerAccount.RouteMethod == IncidentRouteMethod.None)
                {
                    SetSelectedRadioButton(rbRouteMethod, 0.ToString());
                }
                else
                {
                    SetSelectedRadioButton(rbRouteMethod, ((int)emailServerAccount.RouteMethod).ToString());
                }

                // For group routing, the key list is filled with groups and the stored group is
                // selected by its name.
                if (emailServerAccount.RouteMethod == IncidentRouteMethod.ByGroup)
                {
                    uxPlaceHolder_RouteMethodDetails.Visible = true;

                    lblSelectKey.Text = "Default Group:";

                    LoadGroupList();

                    lblSelectKey.Enabled = true;
                    ddlSelectKey.Enabled = true;

                    if (emailServerAccount.RouteGroup != null)
                    {
                        ListItemCollection items = ddlSelectKey.Items;
                        ListItem item = items.FindByText(emailServerAccount.RouteGroup.Name);
                        // If the name is not in the list, FindByText returns null and IndexOf
                        // gives -1. That clears the selection rather than throwing.
                        ddlSelectKey.SelectedIndex = ddlSelectKey.Items.IndexOf(item);
                    }
                }

                if (emailServerAccount.RouteMethod == IncidentRouteMethod.ByLocation)
                {
                    uxPlaceHolder_RouteMethodDetails.Visible = true;

                    lblSelectKey.Text = "Default Location:";

                    LoadLocationList();

                    lblSelectKey.Enabled = true;
                    ddlSelectKey.Enabled = true;

                    if (emailServerAccount.RouteLocation != null)
                    {
                        ListItemCollection items = ddlSelectKey.Items;
                        ListItem item = items.FindByText(emailServerAccount.RouteLocation.Name);
                        ddlSelectKey.SelectedIndex = ddlSelectKey.Items.IndexOf(item);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the list first so that at most one item is selected. If no item has the given
        /// value, the list is left with nothing selected.
        /// </summary>
        private void SetSelectedRadioButton(RadioButtonList control, string itemValueToSelect)
        {
            control.ClearSelection();

            ListItem item = control.Items.FindByValue(itemValueToSelect);

            if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Hides the form and points the inbox viewer at the server settings currently in the form,
        /// so messages can be previewed before saving.
        /// </summary>
        protected void uxLinkButton_ShowInboxMessages_Click(Object sender, EventArgs e)
        {
            uxPlaceHolder_EmailBasics.Visible = false;

            uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.AccessProtocol = (EmailAccessProtocol)int.Parse(rbMailServerAccessProtocol.SelectedValue);
            uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.ServerName = txtMailServerName.Text;
            uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.Username = txtMailUserName.Text;

            // An identifier of "0" is treated as an unsaved account, so the typed password is
            // encoded the same way SaveEmailAccount stores it. For a saved account, the stored
            // password is loaded instead.
            if (uxHiddenField_Identifier.Value == "0")
            {
                uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.Password = Convert.ToBase64String(Encoding.UTF8.GetBytes(txtPasswordDisplay.Text));
            }
            else
            {
                var account = EmailServerAccountService.Get(int.Parse(uxHiddenField_Identifier.Value), new EmailServerAccountLoadSpan(true));
                uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.Password = account.Password;
            }

            // If the text does not parse, the viewer keeps whatever timeout value it already had.
            // The port and SSL blocks below do the same.
            try
            {
                uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.ConnectionTimeout = (int)(double.Parse(txtMailTimeout.Text) * 60);
            }
            catch { }

            try
            {
                uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.PortNumber = int.Parse(txtMailServerPortNumber.Text);
            }
            catch { }

            try
            {
                uxInboxViewer_IncidentEmailProcessing.EmailServerAccount.UseSSL = rbUseSSL.Items[0].Selected;
            }
            catch { }

            uxInboxViewer_IncidentEmailProcessing.Visible = true;
            // Rebind after the settings are copied, so the viewer connects with the new values.
            uxInboxViewer_IncidentEmailProcessing.Rebind();
        }

        protected void uxInboxViewer_IncidentEmailProcessing_CloseClicked(Object sender, System.EventArgs e)
        {
            uxInboxViewer_IncidentEmailProcessing.Visible = false;
            uxPlaceHolder_EmailBasics.Visible = true;
        }

        /// <summary>
        /// Writes the remembered passwords back as raw value attributes just before rendering. This
        /// restores the text the user typed before the last postback.
        /// </summary>
        protected void uxTextBox_txtPasswordDisplay_PreRender(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPasswordDisplayHidden.Value))
            {
                txtPasswordDisplay.Attributes["value"] = txtPasswordDisplayHidden.Value;
            }

            if (!string.IsNullOrEmpty(txtOutboundPasswordHidden.Value))
            {
                txtOutboundMailPassword.Attributes["value"] = txtOutboundPasswordHidden.Value;
            }
        }

        /// <summary>
        /// With mapping enabled, the mapping row replaces the priority row. Otherwise only the
        /// priority row shows.
        /// </summary>
        private void Handle_ShowOrHide_Mapping()
        {
            if (SysConfig.Incident.Features.MappingEnabled)
            {
                uxTableRow_DefaultEmailMapping.Visible = true;
                uxTableRow_DefaultEmailPriorty.Visible = false;
            }
            else
            {
                uxTableRow_DefaultEmailMapping.Visible = false;
                uxTableRow_DefaultEmailPriorty.Visible = true;
            }
        }

        /// <summary>
        /// Toggles the form and the mapping selector together, along with the two button panels, so
        /// exactly one of each pair is visible at a time.
        /// </summary>
        protected void uxLinkButton_DefaultEmailMapping_Click(object sender, EventArgs e)
        {
            uxPlaceHolder_EmailBasics.Visible = !uxPlaceHolder_EmailBasics.Visible;
            uxMappingSelect_DefaultEmailMapping.Visible = !uxMappingSelect_DefaultEmailMapping.Visible;

            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// Restores the normal form state directly rather than toggling, so it gives the same
        /// result whatever the current visibility is.
        /// </summary>
        protected void uxButton_MappingCancel_Click(object sender, EventArgs e)
        {
            uxPlaceHolder_EmailBasics.Visible = true;
            uxMappingSelect_DefaultEmailMapping.Visible = false;

            uxPanel_Buttons.Visible = true;
            uxPanel_MappingsButtons.Visible = false;
        }

        /// <summary>
        /// Hides the selector and shows the form. The button panels are toggled on the assumption
        /// that the mapping buttons are currently showing.
        /// </summary>
        protected void uxMappingSelect_DefaultEmailMapping_SelectedMappingChanged()
        {
            UpdateDefaultEmailMappingLabels(uxMappingSelect_DefaultEmailMapping.SelectedMapping);

            uxMappingSelect_DefaultEmailMapping.Visible = false;
            uxPlaceHolder_EmailBasics.Visible = true;

            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// The mapping must have its Impact and Urgency loaded, as Load_Existing's span arranges.
        /// </summary>
        private void UpdateDefaultEmailMappingLabels(UrgencyImpactMapping mapping)
        {
            uxLabel_DefaultEmailMappingImpactName.Text = mapping.Impact.Name;
            uxLabel_DefaultEmailMappingUrgencyName.Text = mapping.Urgency.Name;
            uxLabel_DefaultEmailMappingPriorityName.Text = mapping.PriorityLabel;
        }

        /// <summary>
        /// Only a successful save leads to the redirect. On a failed validation the page re-renders
        /// with the alert that SaveEmailAccount registered.
        /// </summary>
        protected void Submit_OnClick(object sender, EventArgs e)
        {
            var isSaveSuccessful = SaveEmailAccount();

            if (isSaveSuccessful)
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "selectRouteKeyJS", "alert('Your configuration changes have been saved and will take effect immediately.');", true);
                // Passing true ends the current response after the redirect is issued, sending the
                // browser to the account list.
                Response.Redirect("~/Desktop/TabbedPages/Configuration/Administration/EmailServerAccounts.aspx?menuid=email", true);
            }
        }

        /// <summary>
        /// Returns false after registering an alert at the first failed check. The checks run in
        /// this order: name, routing key, mapping, owner, and reply-to address. Save is reached
        /// only after all of them pass, so an edited entity is never persisted on failure.
        /// </summary>
        private bool SaveEmailAccount()
        {
            EmailServerAccount emailServerAccount;

            bool newItem = false;

            // An identifier of "0" marks a new account. Any other value is parsed and loaded, so a
            // non-numeric value would throw here.
            if (uxHiddenField_Identifier.Value != "0")
            {
                emailServerAccount = EmailServerAccountService.Get(int.Parse(uxHiddenField_Identifier.Value), new EmailServerAccountLoadSpan(true));
            }
            else
            {
                emailServerAccount = new EmailServerAccount();
                newItem = true;
            }

            if (string.IsNullOrEmpty(txtAccountName.Text))
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "selectNameJS", "alert('A name must be selected before continuing');", true);
                return false;
            }

            emailServerAccount.Name = txtAccountName.Text;


			if (rbRouteMethod.SelectedValue == "0")
			{
				emailServerAccount.RouteMethod = IncidentRouteMethod.None;
			}
			else
			{
				emailServerAccount.RouteMethod = (IncidentRouteMethod)int.Parse(rbRouteMethod.SelectedValue);

                // Routing methods other than None and ByName need a key. A SelectedIndex of 0 is
                // the "Select..." placeholder, and -1 means the list is empty.
                if (emailServerAccount.RouteMethod != IncidentRouteMethod.None &&
                    emailServerAccount.RouteMethod != IncidentRouteMethod.ByName &&
                    ddlSelectKey.SelectedIndex <= 0)
                {
                    string out_type = "";
                    if (emailServerAccount.RouteMethod == IncidentRouteMethod.ByGroup )
                    {
                        out_type = "group";
                    }
                    else if (emailServerAccount.RouteMethod == IncidentRouteMethod.ByLocation || emailServerAccount.RouteMethod == IncidentRouteMethod.ByLocationBySkill )    
                    {
                        out_type = "location";
                    }

                    ScriptManager.RegisterStartupScript(Page, GetType(), "selectRouteKeyJS", "alert('A " + out_type + " must be selected before continuing.');", true);
                    return false;
                }

			    // This branches on the radio item's position rather than its value. The third item
			    // sets the route group and the fourth sets the route location.
			    if (rbRouteMethod.SelectedIndex == 2)
				{
					emailServerAccount.RouteGroup = new Group(int.Parse(ddlSelectKey.SelectedValue));
				}
				else if (rbRouteMethod.SelectedIndex == 3)
				{
					emailServerAccount.RouteLocation = new Location(int.Parse(ddlSelectKey.SelectedValue));
				}
			}

            if (SysConfig.Incident.Features.MappingEnabled)
            {
                // An identifier of zero or less means no mapping was chosen.
                if (uxMappingSelect_DefaultEmailMapping.SelectedMapping.Identifier <= 0)
                {
                    ScriptManager.RegisterStartupScript(Page, GetType(), "selectMappingJS", "alert('A default mapping must be selected.');", true);
                    return false;
                }
                emailServerAccount.DefaultMapping = new UrgencyImpactMapping(uxMappingSelect_DefaultEmailMapping.SelectedMapping.Identifier);
            }
            else
            {
                emailServerAccount.DefaultPriority = (IncidentPriority)int.Parse(ddlEmailPriority.SelectedItem.Value);
            }

            // The owner is required: its display text must be present and its ID must not be "0".
            // The owner group below is optional.
            if (string.IsNullOrEmpty(txtDefaultEmailOwnerDisplay.Value) || txtDefaultEmailOwnerID.Value == "0")
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "defaultEmailOwnerJS", "alert('A default email owner must be selected.');", true);
                return false;
            }

            emailServerAccount.DefaultOwner = new SupportRepresentative(int.Parse(txtDefaultEmailOwnerID.Value));

            if (string.IsNullOrEmpty(txtEmailNotifyAddress.Text))
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "defaultEmailNotification", "alert('An email notification reply-to address must be specified.');", true);
                return false;
            }

            emailServerAccount.OutboundReplyToAddress = txtEmailNotifyAddress.Text;
                
            if (!string.IsNullOrEmpty(txtDefaultEmailOwnerGroupID.Value) && txtDefaultEmailOwnerGroupID.Value != "0")
            {
                emailServerAccount.DefaultOwnerGroup = new Group(int.Parse(txtDefaultEmailOwnerGroupID.Value));
            }

            emailServerAccount.Active = (rbEmailAccountsActive.SelectedItem.Value == "1");
            emailServerAccount.AccessProtocol = (EmailAccessProtocol)int.Parse(rbMailServerAccessProtocol.SelectedItem.Value);
            emailServerAccount.UseSSL = (rbUseSSL.SelectedItem.Value == "1");
            emailServerAccount.ServerName = txtMailServerName.Text;
            emailServerAccount.Username = txtMailUserName.Text;
            
            // Passwords are written only when the account is new. They are stored as Base64 of
            // their UTF-8 bytes, and existing accounts keep their saved values.
            if (newItem)
            {
                string clearTextPwd = txtPasswordDisplay.Text;
                string encodedPwd = Convert.ToBase64String(Encoding.UTF8.GetBytes(clearTextPwd));

                emailServerAccount.Password = encodedPwd;

                clearTextPwd = txtOutboundMailPassword.Text;
                encodedPwd = Convert.ToBase64String(Encoding.UTF8.GetBytes(clearTextPwd));

                emailServerAccount.OutboundPassword = encodedPwd;
            }
            
            // int.Parse and double.Parse throw on empty or non-numeric input, and nothing checks
            // these fields before this point.
            emailServerAccount.PortNumber = int.Parse(txtMailServerPortNumber.Text);
            emailServerAccount.ConnectionTimeout = (int)(double.Parse(txtMailTimeout.Text) * 60);
            emailServerAccount.AttachAlternateVersion = (uxRadioButtonList_AttachAlternateVersion.SelectedItem.Value == "1");
            emailServerAccount.DefaultStatus = ddlDefaultEmailIncidentStatus.SelectedIncidentStatus;

            emailServerAccount.IncludeSubject = (rbIncludeSubject.SelectedItem.Value == "1");
            emailServerAccount.IncludeBody = (rbIncludeBody.SelectedItem.Value == "1");
            emailServerAccount.EnableEUDAccess = (rbApproveNewCustomerEudAccess.SelectedItem.Value == "1");

            emailServerAccount.UpdateHistoryOnExistingWorkItem = (rbEmailIncidentUpdateEnabled.SelectedItem.Value == "1");
            emailServerAccount.AppendAdditionalAddressesToOTN = (uxRadioButtonList_AppendAddressesToOTN.SelectedValue == "1");

            // When updates to existing work items are turned off, both notification flags are
            // forced to false whatever the radios show.
            if (emailServerAccount.UpdateHistoryOnExistingWorkItem)
            {
                emailServerAccount.SendIncidentUpdateNotificationToSender = (rbEmailSendIncidentUpdateNotifToSender.SelectedItem.Value == "1");
                emailServerAccount.SendIncidentUpdateNotificationToAssignee = (rbEmailSendIncidentUpdateNotifToAssignee.SelectedItem.Value == "1");
            }
            else
            {
                emailServerAccount.SendIncidentUpdateNotificationToSender = false;
                emailServerAccount.SendIncidentUpdateNotificationToAssignee = false;
            }

            emailServerAccount.OutboundUseLocalSMTP = (rbUseLocalIISSMTP.SelectedItem.Value == "1");

            emailServerAccount.OutboundMailServer = txtOutboundMailServer.Text;
            emailServerAccount.OutboundPortNumber = int.Parse(txtOutboundMailPortNumber.Text);

            emailServerAccount.OutboundUseSMTPAuthentication = (rbOutboundMailUseSMTPAuthentication.SelectedItem.Value == "1");

            emailServerAccount.OutboundUsername = txtOutboundMailUserName.Text;
            emailServerAccount.OutboundMailConnectionEncryptionType = (OutboundEmailConnectionEncryptionTypes)int.Parse(rbOutboundMailConnectionEncryptionType.SelectedItem.Value);

            EmailServerAccountService.Save(emailServerAccount);

            return true;
        }

		/// <summary>
		/// Shows the key list for ByGroup and ByLocation and sets up the label and list for the
		/// chosen method. ByLocationBySkill also loads locations but leaves the details placeholder
		/// hidden.
		/// </summary>
		protected void rbRouteMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
            IncidentRouteMethod out_Method = (IncidentRouteMethod)int.Parse(rbRouteMethod.SelectedValue);

            if (out_Method == IncidentRouteMethod.ByGroup || out_Method == IncidentRouteMethod.ByLocation)
			{
                uxPlaceHolder_RouteMethodDetails.Visible = true;
			}
			else
			{
				uxPlaceHolder_RouteMethodDetails.Visible = false;
			}

            if (out_Method == IncidentRouteMethod.ByGroup)
			{
				lblSelectKey.Text = "Default Group:";
				LoadGroupList();

				lblSelectKey.Enabled = true;
				ddlSelectKey.Enabled = true;
			}
			else if (out_Method == IncidentRouteMethod.ByLocation || out_Method == IncidentRouteMethod.ByLocationBySkill)
			{
				lblSelectKey.Text = "Default Location:";
				LoadLocationList();

				lblSelectKey.Enabled = true;
				ddlSelectKey.Enabled = true;
			}
			else
			{
				// Any other method empties the key list and disables it, so SaveEmailAccount's key
				// check cannot be met with stale items.
				ddlSelectKey.Items.Clear();
				lblSelectKey.Enabled = false;
				ddlSelectKey.Enabled = false;
			}
		}

		/// <summary>
		/// Rebinds the key list from the routing service's group data set, using the GROUP_NAME
		/// column as text and the ID column as value. If no data set comes back, the list is left
		/// empty.
		/// </summary>
		private void LoadGroupList()
		{
			ddlSelectKey.Items.Clear();

            var routingService = new IncidentRoutingService(0);
            var dataSet = routingService.GetGroupsForRouting();

			if (dataSet != null)
			{
				ddlSelectKey.DataSource = dataSet;
				ddlSelectKey.DataTextField = "GROUP_NAME";
				ddlSelectKey.DataValueField = "ID";
				ddlSelectKey.DataBind();

				lblSelectKey.Enabled = true;
				ddlSelectKey.Enabled = true;

				// Inserted after DataBind so the placeholder sits at index 0. SaveEmailAccount
				// depends on that position to detect that no key was chosen.
				ddlSelectKey.Items.Insert(0, "Select...");
			}
		}

		/// <summary>
		/// The same as LoadGroupList, but it uses the location data set with the LOCATION_NAME
		/// column as text.
		/// </summary>
		private void LoadLocationList()
		{
			ddlSelectKey.Items.Clear();

            var routingService = new IncidentRoutingService(0);
            var dataSet = routingService.GetLocationsForRouting();

			if (dataSet != null)
			{
				ddlSelectKey.DataSource = dataSet;
				ddlSelectKey.DataTextField = "LOCATION_NAME";
				ddlSelectKey.DataValueField = "ID";
				ddlSelectKey.DataBind();

				lblSelectKey.Enabled = true;
				ddlSelectKey.Enabled = true;

				ddlSelectKey.Items.Insert(0, "Select...");
			}
		}

		/// <summary>
		/// Rebinding replaces the list's items, so the current selection is saved first and then
		/// reapplied.
		/// </summary>
		private void UpdateDefaultIncidentStatus()
		{
			IncidentStatus selectedStatus = ddlDefaultEmailIncidentStatus.SelectedIncidentStatus;

			LoadDefaultIncidentStatus(ddlDefaultEmailIncidentStatus);

		    ddlDefaultEmailIncidentStatus.SelectedIncidentStatus = selectedStatus;
		}

		/// <summary>
		/// Binds the list to incident statuses of the Open type only. The span loads just their
		/// Label and Type on top of what a span created with false loads.
		/// </summary>
		private void LoadDefaultIncidentStatus(IncidentStatusDropDownList incidentStatusList)
		{
            var lsa = new IncidentStatusLoadSpan(false);
		    lsa.Label.Load = true;
		    lsa.Type.Load = true;

            incidentStatusList.DataSource = IncidentStatusCollectionService.Get(lsa, IncidentStatusTypes.Open);
		    incidentStatusList.DataBind();
		}
    }
}
