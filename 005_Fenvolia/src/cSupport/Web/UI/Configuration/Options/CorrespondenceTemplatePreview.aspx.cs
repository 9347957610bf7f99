/*
 * Renders a read-only preview of a correspondence template, with its tags filled in from a chosen
 * record. Every value comes from the request: flags pick the record type, an identifier selects
 * the record, and the subject and body pass through the correspondence proxy for tag replacement.
 * The address, title and audit fields are shown exactly as sent. The attachments frame points at
 * the template's GUID in read-only mode.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options
{
	public partial class CorrespondenceTemplatePreviewPage : LicensedPageBase
	{
		protected void Page_Load(object sender, EventArgs e)
		{

            // Request[...] searches the query string, form, cookies and server variables. Every
            // field read here is required, and the numeric ones must parse once trimmed.
            string incidentNumber = Request["txtIncidentNumber"].ToString();
            int incidentID = int.Parse(Request["txtIncidentID"].ToString().Trim());
            int customerID = int.Parse(Request["txtCustomerID"].ToString().Trim());
            // Each flag is true only for the exact lowercase text "true".
            bool isProblemPreview = Request["txtIsProblemPreview"].ToString() == "true" ? true : false;
            bool isChangePreview = Request["txtIsChangePreview"].ToString() == "true" ? true : false;
            bool isPurchasePreview = Request["txtIsPurchasePreview"].ToString() == "true" ? true : false;
            bool isServiceContractPreview = Request["txtIsServiceContractPreview"].ToString() == "true" ? true : false;
            bool isConfigurationItemPreview = Request["txtIsConfigurationItemPreview"].ToString() == "true" ? true : false;

            CorrespondenceProxyService correspondenceProxyService = new CorrespondenceProxyService();

            // using disposes the proxy once both replacements are done.
            using (correspondenceProxyService)
            {
                // The first true flag wins, in the order problem, change, purchase, service
                // contract, configuration item, and the same identifier is used for whichever type
                // is chosen. With no flag set, the incident overload replaces tags using the
                // incident number, the customer and the identifier.
                if (isProblemPreview)
                {
                    gwieMailBody.Html = correspondenceProxyService.ReplaceTagsWithValues(new Problem(incidentID), Request["txtMailBody"]);
                    txtSubject.Text = correspondenceProxyService.ReplaceTagsWithValues(new Problem(incidentID), Request["txtSubject"]);
                }
                else if (isChangePreview)
                {
                    gwieMailBody.Html = correspondenceProxyService.ReplaceTagsWithValues(new Change(incidentID), Request["txtMailBody"]);
                    txtSubject.Text = correspondenceProxyService.ReplaceTagsWithValues(new Change(incidentID), Request["txtSubject"]);
                }
                else if (isPurchasePreview)
                {
                    gwieMailBody.Html = correspondenceProxyService.ReplaceTagsWithValues(new Purchase(incidentID), Request["txtMailBody"]);
                    txtSubject.Text = correspondenceProxyService.ReplaceTagsWithValues(new Purchase(incidentID), Request["txtSubject"]);
                }
                else if (isServiceContractPreview)
                {
                    gwieMailBody.Html = correspondenceProxyService.ReplaceTagsWithValues(new ServiceContract(incidentID), Request["txtMailBody"]);
                    txtSubject.Text = correspondenceProxyService.ReplaceTagsWithValues(new ServiceContract(incidentID), Request["txtSubject"]);
                }
                else if (isConfigurationItemPreview)
                {
                    gwieMailBody.Html = correspondenceProxyService.ReplaceTagsWithValues(new ConfigurationItem(incidentID), Request["txtMailBody"]);
                    txtSubject.Text = correspondenceProxyService.ReplaceTagsWithValues(new ConfigurationItem(incidentID), Request["txtSubject"]);
                }
                else
                {
                    gwieMailBody.Html = correspondenceProxyService.ReplaceTagsWithValues(Request["txtMailBody"], incidentNumber, customerID, incidentID);
                    txtSubject.Text = correspondenceProxyService.ReplaceTagsWithValues(Request["txtSubject"], incidentNumber, customerID, incidentID);
                }
            }

			// Each tooltip repeats its value so the full text shows on hover.
			txtSubject.ToolTip = txtSubject.Text;

			txtBCC.Text = Request["txtBCC"];
			txtBCC.ToolTip = txtBCC.Text;

			txtTitle.Text = Request["txtTitle"];
			txtTitle.ToolTip = txtTitle.Text;

			txtCC.Text = Request["txtCC"];
			txtCC.ToolTip = txtCC.Text;

			txtFrom.Text = Request["txtFrom"];
			txtFrom.ToolTip = txtFrom.Text;

			// The posted number is cast to EmailPriority and shown as that priority's label.
			txtPriority.Text = EmailService.GetPriorityLabel((EmailPriority)int.Parse(Request["txtPriority"].ToString()));

			// Audit values are HTML-encoded for the label text, while the tooltip keeps the raw
			// value.
			lblModifiedByValue.Text = Server.HtmlEncode(Request["txtModifiedBy"]);
			lblModifiedByValue.ToolTip = Request["txtModifiedBy"];

			lblModifyDateValue.Text = Server.HtmlEncode(Request["txtModifiedDate"]);
			lblModifyDateValue.ToolTip = Request["txtModifiedDate"];

            // The trimmed GUID goes into the attachments URL, which opens the attachments with
            // ReadOnly=True.
            string strGuid = Request["templateGuid"].Trim();

            // setup the attachments dialog for the download type
            ifraAttachments.Attributes["src"] = this.Request.ApplicationPath.TrimEnd('/') + "/Common/Pages/Attachments.aspx?AttachmentType=" + ((int)Fenvolia.cSupport.Web.AttachmentTypes.CorrespondenceTemplate).ToString() + "&Guid=" + strGuid + "&ReadOnly=True";
		}

		/// <summary>
		/// InitializeComponent runs before the base OnInit; since it is empty, only the base
		/// initialization has any effect.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
	}



}
