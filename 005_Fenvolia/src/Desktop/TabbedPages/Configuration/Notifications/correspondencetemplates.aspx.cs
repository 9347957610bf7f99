/*
 * Edits a correspondence template: a new one when the ID query value is empty, otherwise the
 * stored template with that ID. On every request it hides container check boxes, a tab and the
 * customer option for modules that are off or not licensed. It also recomputes which preview items
 * are enabled from the checked containers. The first request fills the priority list and the
 * fields. Save builds a template from the fields, ORs the checked containers into a flags value
 * and redirects to the list page, or shows an alert when the title is a duplicate. Hidden fields
 * carry the ID and the template GUID across postbacks, and the GUID also links the attachments
 * frame.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.cSupport.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Notifications
{
	public class CorrespondenceTemplates : LicensedPageBase
	{
        protected Section basicsSection;
        protected Label lblTitle;
        protected TextBox txtTitle;
		protected RadSpell uxRadSpell_Title;
        protected Button btnTo;
        protected TextBox txtTo;
        protected PlaceHolder uxPlaceHolder_IncludeCustomerOption;
        protected CheckBox uxCheckBox_IncludeCustomersFromTicket;
        protected PlaceHolder uxPlaceHolder_IncludeCustomerOptionDisabled;
        protected Label Label2;
        protected Label lblModifiedByValue;
        protected Button btnFrom;
        protected TextBox txtFrom;
        protected CheckBox uxCheckBox_Active;
        protected Label lblModifyDate;
        protected Label lblModifyDateValue;
        protected Button btnCC;
        protected TextBox txtCC;
        protected CheckBox uxCheckBox_ProhibitEditing;
        protected Label lblPriority;
        protected DropDownList drdPriority;
        protected Button btnBCC;
        protected TextBox txtBCC;
        protected CheckBox uxCheckBox_CCOthersToNotify;
        protected Label lblSubject;
        protected TextBox txtSubject;
		protected RadSpell uxRadSpell_Subject;
        protected HtmlAnchor uxa_CorrespondencePreview;
        protected DropDownList uxddl_CorrespondencePreviewSelection;
        protected Label lblUsewith;
        protected HtmlInputCheckBox chkUseWithIncidents;
        protected Label uxlbl_UseWithIncidents;
        protected HtmlInputCheckBox chkUseWithChanges;
        protected Label uxlbl_UseWithChanges;
        protected HtmlInputCheckBox chkUseWithProblems;
        protected Label uxlbl_UseWithProblems;
        protected HtmlInputCheckBox chkUseWithPurchases;
        protected Label uxlbl_UseWithPurchases;
        protected HtmlInputCheckBox chkUseWithCustomer;
        protected Label Label4;
        protected HtmlInputCheckBox chkUseWithServiceContracts;
        protected Label uxlbl_UseWithServiceContracts;
        protected HtmlInputCheckBox chkUseWithConfigurationItems;
        protected Label uxlbl_UseWithConfigurationItems;
		protected RadTabStrip uxRadTabStrip;
		protected ExpandField uxExpandField;
		protected RadMultiPage uxRadMultiPage;
		protected RadPageView uxPageViewBody;
		protected FENVOLIAEditor gwieMailBody;
		protected RadPageView uxPageViewAttachments;
		protected HtmlGenericControl ifraAttachments;
		protected RadPageView uxPageViewAssociatedCategories;
		protected Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.CustomerManagement.MultiCategorySelector uxMultiCategorySelect;
		protected HtmlInputSubmit btnSave;
		protected HtmlInputHidden txtID;
		protected HtmlInputHidden uxHiddenField_Identifier;
		protected HtmlInputHidden txtTemplateGuid;
		protected HtmlInputButton uxButton_Delete;

		/// <summary>
		/// The visibility rules run on every request, not only the first, and before any loading.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// if any of the applicaions are not enabled they will not appear as options
			if (!SysConfig.Global.UseChangeManagement)
			{
				uxlbl_UseWithChanges.Visible = false;
				chkUseWithChanges.Visible = false;
			}
			if (!SysConfig.Global.UseProblemManagement)
			{
				uxlbl_UseWithProblems.Visible = false;
				chkUseWithProblems.Visible = false;
			}
			if (!SysConfig.Global.UsePurchasing)
			{
				uxlbl_UseWithPurchases.Visible = false;
				chkUseWithPurchases.Visible = false;
			}
			if (!SysConfig.Global.UseServiceContracts)
			{
				uxlbl_UseWithServiceContracts.Visible = false;
				chkUseWithServiceContracts.Visible = false;
			}
			if (!SysConfig.Global.UseCMDB)
			{
				// A chained assignment hides both the label and the check box.
				uxlbl_UseWithConfigurationItems.Visible = chkUseWithConfigurationItems.Visible = false;
			}
			if (!SysConfig.Incident.Categories.Enabled)
			{
				// The tab is chosen by position, so reordering the tab strip changes which tab is
				// hidden here and in the licence branch below.
				uxRadTabStrip.Tabs[2].Visible = false;
			}
			// An asset-management-only licence also hides incident and service-contract options
			// and shows the disabled placeholder in place of the customer option.
			if (SysConfig.License.IsAssetManagementOnly)
			{
				uxlbl_UseWithIncidents.Visible = false;
				chkUseWithIncidents.Visible = false;
				uxlbl_UseWithServiceContracts.Visible = false;
				chkUseWithServiceContracts.Visible = false;
				uxPlaceHolder_IncludeCustomerOption.Visible = false;
				uxPlaceHolder_IncludeCustomerOptionDisabled.Visible = true;
				uxRadTabStrip.Tabs[2].Visible = false;
			}

			if (!Page.IsPostBack)
			{

				// The ID is kept in a hidden field so that later postbacks, such as save and
				// delete, know which template they act on.
				uxHiddenField_Identifier.Value = Request.QueryString["ID"];
				// This must run before loading, because both loaders set
				// drdPriority.SelectedValue, which needs the items to exist.
				PopulatePriority();
				if (uxHiddenField_Identifier.Value != string.Empty)
				{
					Load_Existing();
				}
				else
				{
					Load_New();
				}
				// Built after loading so txtTemplateGuid already holds the GUID. The attachment
				// type is passed as its integer value.
				ifraAttachments.Attributes["src"] = string.Format("{0}?AttachmentType={1}&Guid={2}", ResolveUrl("~/Common/Pages/Attachments.aspx"), ((int)Fenvolia.cSupport.Web.AttachmentTypes.CorrespondenceTemplate).ToString(), txtTemplateGuid.Value);
			}
			// Runs on every request, so the preview items follow the current check box states,
			// including posted ones.
			InitCorrespondencePreviewSelection();
			// When the service-contract item (index 5, per InitCorrespondencePreviewSelection) is
			// the only enabled preview item, the CC-others option is hidden and cleared.
			if (uxddl_CorrespondencePreviewSelection.Items[5].Enabled
				&& !uxddl_CorrespondencePreviewSelection.Items[0].Enabled
				&& !uxddl_CorrespondencePreviewSelection.Items[1].Enabled
				&& !uxddl_CorrespondencePreviewSelection.Items[2].Enabled
				&& !uxddl_CorrespondencePreviewSelection.Items[3].Enabled
				&& !uxddl_CorrespondencePreviewSelection.Items[4].Enabled
				&& !uxddl_CorrespondencePreviewSelection.Items[6].Enabled)
			{
				uxCheckBox_CCOthersToNotify.Visible = false;
				uxCheckBox_CCOthersToNotify.Checked = false;
			}
			else
			{
				// Otherwise the option is visible only if the global others-to-notify setting is
				// on.
				uxCheckBox_CCOthersToNotify.Visible = SysConfig.Global.OthersToNotifyEnabled;
			}
		}

		/// <summary>
		/// Defaults for a new template: incidents and customers are checked, and every other
		/// container follows its module switch.
		/// </summary>
		private void Load_New()
		{
			chkUseWithIncidents.Checked = true;
			chkUseWithProblems.Checked = SysConfig.Global.UseProblemManagement;
			chkUseWithChanges.Checked = SysConfig.Global.UseChangeManagement;
			chkUseWithPurchases.Checked = SysConfig.Global.UsePurchasing;
			chkUseWithServiceContracts.Checked = SysConfig.Global.UseServiceContracts;
			chkUseWithConfigurationItems.Checked = SysConfig.Global.UseCMDB;
			chkUseWithCustomer.Checked = true;

			drdPriority.SelectedValue = EmailPriority.Normal.ToString();

			// txtTemplateGuid is used because there is not Entity to carry the guid yet
			txtTemplateGuid.Value = Guid.NewGuid().ToString();
		}

		private void Load_Existing()
		{
			// load email template
			CorrespondenceTemplateLoadSpan loadSpan = new CorrespondenceTemplateLoadSpan(true);
			loadSpan.ModifiedByRep.DisplayName.Load = true;
			loadSpan.AssociatedCategories.Load = true;
			// int.Parse throws on a non-numeric ID value.
			CorrespondenceTemplate template = CorrespondenceTemplateService.Get(int.Parse(uxHiddenField_Identifier.Value), loadSpan);
			txtTitle.Text = template.Title;
			txtTo.Text = template.To;
			txtFrom.Text = template.From;
			using (new RepProxyService())
			{
				lblModifiedByValue.Text = template.ModifiedByRep.DisplayName;
			}
			lblModifyDateValue.Text = DateFormatter.FormatDate(template.ModifiedDate, Fenvolia.Web.DateFormat.ShortDate);
			txtCC.Text = template.Cc;
			txtBCC.Text = template.Bcc;
			drdPriority.SelectedValue = template.Priority.ToString();
			// The check box is the inverse of AllowEdit.
			uxCheckBox_ProhibitEditing.Checked = !template.AllowEdit;
			txtSubject.Text = template.Subject;
			uxCheckBox_Active.Checked = template.TemplateActive;
			uxCheckBox_IncludeCustomersFromTicket.Checked = template.IncludeCustomerFromTicket;
			gwieMailBody.Html = template.Body;
			uxCheckBox_CCOthersToNotify.Checked = template.CcOthersToNotify;

			txtTemplateGuid.Value = template.Guid.ToString();

			uxMultiCategorySelect.SelectedCategories = template.AssociatedCategories;
			// containers
			chkUseWithCustomer.Checked = false;
			chkUseWithIncidents.Checked = false;
			chkUseWithProblems.Checked = false;
			chkUseWithChanges.Checked = false;
			chkUseWithPurchases.Checked = false;
			chkUseWithServiceContracts.Checked = false;
			chkUseWithConfigurationItems.Checked = false;
			if ((CorrespondenceTemplateContainerType.Customer & template.Containers) > 0)
			{
				chkUseWithCustomer.Checked = true;
			}
			if ((CorrespondenceTemplateContainerType.Incident & template.Containers) > 0)
			{
				chkUseWithIncidents.Checked = true;
			}
			if ((CorrespondenceTemplateContainerType.Problem & template.Containers) > 0)
			{
				chkUseWithProblems.Checked = true;
			}
			if ((CorrespondenceTemplateContainerType.Change & template.Containers) > 0)
			{
				chkUseWithChanges.Checked = true;
			}
			if ((CorrespondenceTemplateContainerType.Purchase & template.Containers) > 0)
			{
				chkUseWithPurchases.Checked = true;
			}
			if ((CorrespondenceTemplateContainerType.ServiceContract & template.Containers) > 0)
			{
				chkUseWithServiceContracts.Checked = true;
			}
			if ((CorrespondenceTemplateContainerType.ConfigurationItem & template.Containers) > 0)
			{
				chkUseWithConfigurationItems.Checked = true;
			}
		}

		private void InitCorrespondencePreviewSelection()
		{
			// True when no checked box belongs to an available module, so a box checked for a
			// disabled module does not count. For example, if only Problems is checked and problem
			// management is off, this is true.
			bool noActiveContainer = !(chkUseWithCustomer.Checked
									|| (chkUseWithIncidents.Checked && !SysConfig.License.IsAssetManagementOnly)
									|| (chkUseWithChanges.Checked && SysConfig.Global.UseChangeManagement)
									|| (chkUseWithProblems.Checked && SysConfig.Global.UseProblemManagement)
									|| (chkUseWithPurchases.Checked && SysConfig.Global.UsePurchasing)
									|| (chkUseWithServiceContracts.Checked && SysConfig.Global.UseServiceContracts && !SysConfig.License.IsAssetManagementOnly)
									|| (chkUseWithConfigurationItems.Checked && SysConfig.Global.UseCMDB));

			// Each item is enabled when its module is available and either its box is checked or
			// no container is active. With nothing usable checked, every available item is
			// offered.
			uxddl_CorrespondencePreviewSelection.Items[0].Enabled = SysConfig.Global.UseChangeManagement && (chkUseWithChanges.Checked || noActiveContainer);
			// The customer item has no module condition.
			uxddl_CorrespondencePreviewSelection.Items[1].Enabled = chkUseWithCustomer.Checked || noActiveContainer;
			uxddl_CorrespondencePreviewSelection.Items[2].Enabled = !SysConfig.License.IsAssetManagementOnly && (chkUseWithIncidents.Checked || noActiveContainer);
			uxddl_CorrespondencePreviewSelection.Items[3].Enabled = SysConfig.Global.UseProblemManagement && (chkUseWithProblems.Checked || noActiveContainer);
			uxddl_CorrespondencePreviewSelection.Items[4].Enabled = SysConfig.Global.UsePurchasing && (chkUseWithPurchases.Checked || noActiveContainer);
			uxddl_CorrespondencePreviewSelection.Items[5].Enabled = !SysConfig.License.IsAssetManagementOnly && SysConfig.Global.UseServiceContracts && (chkUseWithServiceContracts.Checked || noActiveContainer);
			uxddl_CorrespondencePreviewSelection.Items[6].Enabled = SysConfig.Global.UseCMDB && (chkUseWithConfigurationItems.Checked || noActiveContainer);

			// Resets to the first item on every call, even when that item is disabled.
			uxddl_CorrespondencePreviewSelection.SelectedIndex = 0;
		}

		private void PopulatePriority()
		{
			// Adds the priorities in the order High, Normal, Low, each with its label from
			// EmailService and the enum name as its value.
			drdPriority.Items.Add(new ListItem(EmailService.GetPriorityLabel((byte)EmailPriority.High), EmailPriority.High.ToString()));
			drdPriority.Items.Add(new ListItem(EmailService.GetPriorityLabel((byte)EmailPriority.Normal), EmailPriority.Normal.ToString()));
			drdPriority.Items.Add(new ListItem(EmailService.GetPriorityLabel((byte)EmailPriority.Low), EmailPriority.Low.ToString()));
		}

		protected void btnDelete_Click(object sender, EventArgs e)
		{
			// Does nothing for a template that has not been saved yet, because the hidden ID is
			// empty.
			if (uxHiddenField_Identifier.Value != string.Empty)
			{
				CorrespondenceTemplateService.Delete(new CorrespondenceTemplate(int.Parse(uxHiddenField_Identifier.Value)));
				Response.Redirect("../ViewConfigDocuments.aspx?menuid=correspondenceTemplates");
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			// afterclick event
			//  instantiate an object
			CorrespondenceTemplate template = null;
			// An existing template is built from its ID with a load span, and a new one is built
			// empty; both then receive the same field values.
			if (uxHiddenField_Identifier.Value != string.Empty)
			{
				CorrespondenceTemplateLoadSpan loadSpan = new CorrespondenceTemplateLoadSpan(true);
				template = new CorrespondenceTemplate(int.Parse(uxHiddenField_Identifier.Value), loadSpan);
			}
			else
			{
				template = new CorrespondenceTemplate();
			}

			// set properties   
			template.Title = txtTitle.Text.Trim();
			template.To = txtTo.Text.Trim();
			template.From = txtFrom.Text.Trim();
			// Stamps the current representative and the server's local time as the last modifier
			// and modification time.
			template.ModifiedByRep = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
			template.Cc = txtCC.Text.Trim();
			template.ModifiedDate = DateTime.Now;
			template.Bcc = txtBCC.Text.Trim();
			template.Priority = (int)(EmailPriority)(int.Parse(drdPriority.SelectedValue));
			template.AllowEdit = (uxCheckBox_ProhibitEditing.Checked ? false : true);
			template.Subject = txtSubject.Text.Trim();
			template.TemplateActive = uxCheckBox_Active.Checked;
			template.Body = gwieMailBody.Html;
			// Reuses the GUID kept in the hidden field, which came either from Load_New or from
			// the stored template.
			template.Guid = new Guid(txtTemplateGuid.Value);
			template.CcOthersToNotify = uxCheckBox_CCOthersToNotify.Checked;
			template.IncludeCustomerFromTicket = uxCheckBox_IncludeCustomersFromTicket.Checked;
			template.AssociatedCategories = uxMultiCategorySelect.SelectedCategories;

			// Containers is reset to zero before the checked flags are ORed in, so an unchecked
			// box clears a flag that was stored before.
			template.Containers = 0;
			if (chkUseWithCustomer.Checked)
			{
				template.Containers |= CorrespondenceTemplateContainerType.Customer;
			}
			if (chkUseWithIncidents.Checked)
			{
				template.Containers |= CorrespondenceTemplateContainerType.Incident;
			}
			if (chkUseWithProblems.Checked)
			{
				template.Containers |= CorrespondenceTemplateContainerType.Problem;
			}
			if (chkUseWithChanges.Checked)
			{
				template.Containers |= CorrespondenceTemplateContainerType.Change;
			}
			if (chkUseWithPurchases.Checked)
			{
				template.Containers |= CorrespondenceTemplateContainerType.Purchase;
			}
			if (chkUseWithServiceContracts.Checked)
			{
				template.Containers |= CorrespondenceTemplateContainerType.ServiceContract;
			}
			if (chkUseWithConfigurationItems.Checked)
			{
				template.Containers |= CorrespondenceTemplateContainerType.ConfigurationItem;
			}

			// The redirect runs only after a successful save; on a duplicate the page stays and
			// shows the alert.
			try
			{
				CorrespondenceTemplateService.Save(template);
				Response.Redirect("../ViewConfigDocuments.aspx?menuid=correspondenceTemplates");
			}
			catch (DuplicateEntryException ex)
			{
                // The title comes from the exception's parameters and is JavaScript-encoded before
                // being put into the alert string.
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "duplicateEntryJS", @"<script language=""JavaScript"">alert('A correspondence template with the title """ + HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Title"))) + @""" already exists.')</script>");
			}
		}
	}
}
