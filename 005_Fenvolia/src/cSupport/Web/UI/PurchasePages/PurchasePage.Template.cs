/*
 * Code-behind for a purchase page that applies a selected purchase template, clears the recipient,
 * requested-by and bill-to people, tracks product line items and runs the save dialog. Applying a
 * template copies its status, text, cost center, people and products onto CurrentPurchase and the
 * page's controls, writes one audit entry and then calls the line-item handler so the hidden count
 * and all-received flags catch up. Each person role is kept as a customer/representative pair, and
 * the code sets or clears both members together. The save dialog opens only while
 * SaveDialogHandled is false, and its completion handler sets that flag before calling
 * SavePurchase.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using System.Text;
using Fenvolia.cSupport.Web.UI.PurchasePages;
using mivaTix.Framework.Web;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
	public partial class PurchasePage : LicensedPageBase
	{
		private string previousStatusString = string.Empty;
		
        private bool _allowEdit = true;

		protected void uxHiddenField_TemplateId_ValueChanged(object sender, EventArgs e)
		{
            // The span asks for the default status, every template product property, the approval
            // cycle and the names or display names of the related entities, because the steps
            // below read these.
            PurchaseTemplateLoadSpan span = new PurchaseTemplateLoadSpan(true);
            span.DefaultStatus
                .Load = true;
            span.TemplateProducts
                .LoadAllProperties();
            span.CostCenter
                .Name
                    .Load = true;
            span.JobFunction
                .Name
                    .Load = true;
            span.CustomerBillTo
                .DisplayName
                    .Load = true;
            span.CustomerRecipient
                .DisplayName
                    .Load = true;
            span.CustomerRequestedBy
                .DisplayName
                    .Load = true;
            span.RepBillTo
                .DisplayName
                    .Load = true;
            span.RepRecipient
                .DisplayName
                    .Load = true;
            span.RepRequestedBy
                .DisplayName
                    .Load = true;
            span.ApprovalCycle
                .Load = true;

            // The template is looked up by CurrentPurchase.Template.Identifier, so the purchase's
            // template reference must already point at the chosen template.
            PurchaseTemplate template = PurchaseTemplateService.Get(CurrentPurchase.Template.Identifier, span);

            // Attachments are copied onto the purchase first, so that UpdateAttachments shows
            // them.
            PurchaseTemplateAttachmentCollectionService.CopyPurchaseTemplateAttachments(template, CurrentPurchase);
			uxWorkItemAttachments.UpdateAttachments();

			CurrentPurchase.Status = template.DefaultStatus;

			// Comments change only when the template has some. Otherwise the existing comments and
			// the editor are left alone.
			if(!string.IsNullOrEmpty(template.Comments))
			{
				if(template.AppendText)
				{
					// The separator appears twice in the format. Existing "A" plus template "B"
					// gives "A<br /><br />B", while empty existing comments give just "B".
					CurrentPurchase.Comments = string.Format("{0}{1}{1}{2}", 
						CurrentPurchase.Comments,
						CurrentPurchase.Comments.Length > 0 ? "<br />" : string.Empty,
						template.Comments);
				}
				else
				{
					CurrentPurchase.Comments = template.Comments;
				}
				
				uxFenvoliaEditor_Comments.Html = CurrentPurchase.Comments;
			}

			if(template.AppendText)
			{
				// The same pattern with a space. "Fix" plus "Disk" gives "Fix  Disk" with two
				// spaces.
				CurrentPurchase.ShortDescription = string.Format("{0}{1}{1}{2}",
					CurrentPurchase.ShortDescription,
					CurrentPurchase.ShortDescription.Length > 0 ? " " : string.Empty,
					template.ShortDescription);

				// The cut to 100 characters happens only in the append branch.
				if(CurrentPurchase.ShortDescription.Length > 100)
				{
					CurrentPurchase.ShortDescription = CurrentPurchase.ShortDescription.Substring(0, 100);
				}
			}
			else
			{
				CurrentPurchase.ShortDescription = template.ShortDescription;
			}

			uxTextBox_ShortDescription.Text = CurrentPurchase.ShortDescription;

			// The job function is copied together with the cost center, and only when the
			// template's cost center is not new.
			if(!template.CostCenter.IsNew)
			{
				uxHiddenField_CostCenterId.Value = template.CostCenter.Identifier.ToString();
				uxHiddenField_JobFunctionId.Value = template.JobFunction.Identifier.ToString();
				uxCostCenterSelect.CostCenterText = template.CostCenter.Name;
				uxCostCenterSelect.JobFunctionText = template.JobFunction.Name;
			}

			// If either member of the pair is set, both identifiers and both entities are copied.
			// The unset member therefore replaces whatever the purchase had.
			if(!template.CustomerRequestedBy.IsNew ||
				!template.RepRequestedBy.IsNew)
			{
				uxHiddenField_CustomerRequestedById.Value = template.CustomerRequestedBy.Identifier.ToString();
				uxHiddenField_RepRequestedById.Value = template.RepRequestedBy.Identifier.ToString();

				CurrentPurchase.CustomerRequestedBy = template.CustomerRequestedBy;
				CurrentPurchase.RepRequestedBy = template.RepRequestedBy;
			}

			if(!template.CustomerRecipient.IsNew ||
				!template.RepRecipient.IsNew)
			{
				uxHiddenField_CustomerRecipientId.Value = template.CustomerRecipient.Identifier.ToString();
				uxHiddenField_RepRecipientId.Value = template.RepRecipient.Identifier.ToString();

                CurrentPurchase.CustomerRecipient = template.CustomerRecipient;
				CurrentPurchase.RepRecipient = template.RepRecipient;
			}

			if (!template.CustomerBillTo.IsNew ||
				!template.RepBillTo.IsNew)
			{
				uxHiddenField_CustomerBillToId.Value = template.CustomerBillTo.Identifier.ToString();
				uxHiddenField_RepBillToId.Value = template.RepBillTo.Identifier.ToString();

				CurrentPurchase.CustomerBillTo = template.CustomerBillTo;
				CurrentPurchase.RepBillTo = template.RepBillTo;
			}

			FillImportantPeople();

			uxDropDownList_PurchaseStatus.SelectedPurchaseStatus = CurrentPurchase.Status;

			List<int> productIds = new List<int>();
			StringBuilder builder = new StringBuilder();
			
			// Each template product is cast to a PurchaseProduct and saved, and its identifier is
			// then collected.
			foreach (TemplateProduct p in template.TemplateProducts)
			{
				PurchaseProduct product = (PurchaseProduct)p;
				PurchaseProductService.Save(product);
				productIds.Add(product.Identifier);
				
				if(!CurrentPurchase.IsNew)
				{
					product.Purchase = new Purchase(CurrentPurchase.Identifier);
				}

                // The product name is flagged for loading so that ProductName can be used in the
                // audit line.
                product.LoadSpan.VendorProduct.Product.Name.Load = true;
				builder.AppendFormat(PURCHASE_AUDIT_PRODUCT_ADDED, product.VendorProduct.ProductName);
			}
			
			// A new purchase has no identifier yet, so the saved product ids go to the viewer as
			// PreInsertIds.
			if(CurrentPurchase.IsNew)
			{
				uxPurchaseProductViewer.PreInsertIds = productIds;
			}

			// All added products are recorded in one audit entry. With no template products the
			// entry text is empty, but it is still saved.
			PurchaseAuditHistory history = new PurchaseAuditHistory();
			history.CreatedDate = DateTime.Now;
			history.Entry = builder.ToString();
			history.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			history.PurchaseNumber = CurrentPurchase.Number;
			PurchaseAuditHistoryService.Save(history);
			uxPurchaseProductViewer.DataBindViewer();
			// The count handler is called directly so the hidden count, history and all-received
			// flag reflect the added products.
			uxPurchaseProductViewer_OnLineItemCountChanged(this, new EventArgs());
		}

		/// <summary>
		/// Clears the recipient pair only when at least one member is set. Both ids become "0" and
		/// both entities become new objects, then the info panel and menus are rebuilt. The two
		/// handlers below follow the same pattern for requested-by and bill-to.
		/// </summary>
		protected void uxButton_RemoveRecipient_Click(object sender, EventArgs e)
		{
			if (!CurrentPurchase.CustomerRecipient.IsNew ||
				!CurrentPurchase.RepRecipient.IsNew)
			{
				uxHiddenField_CustomerRecipientId.Value = "0";
				uxHiddenField_RepRecipientId.Value = "0";

                CurrentPurchase.CustomerRecipient = new Customer();
				CurrentPurchase.RepRecipient = new SupportRepresentative();
                uxRecipientInfo.Person = CurrentPurchase.RecipientEntity;

				InitMenus();
			}
		}

		protected void uxButton_RemoveRequestedBy_Click(object sender, EventArgs e)
		{
			if (!CurrentPurchase.CustomerRequestedBy.IsNew || !CurrentPurchase.RepRequestedBy.IsNew)
			{
				uxHiddenField_CustomerRequestedById.Value = "0";
				uxHiddenField_RepRequestedById.Value = "0";

                CurrentPurchase.CustomerRequestedBy = new Customer();
				CurrentPurchase.RepRequestedBy = new SupportRepresentative();
                uxRequestedByInfo.Person = CurrentPurchase.RequestedByEntity;

				InitMenus();
			}
		}

		protected void uxButton_RemoveBillTo_Click(object sender, EventArgs e)
		{
			if (!CurrentPurchase.CustomerBillTo.IsNew || !CurrentPurchase.RepBillTo.IsNew)
			{
				uxHiddenField_CustomerBillToId.Value = "0";
				uxHiddenField_RepBillToId.Value = "0";

                CurrentPurchase.CustomerBillTo = new Customer();
				CurrentPurchase.RepBillTo = new SupportRepresentative();
                uxBillToInfo.Person = CurrentPurchase.BillToEntity;

				InitMenus();
			}
		}

		/// <summary>
		/// Handles the OnLineItemCountChanged event of the uxPurchaseProductViewer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void uxPurchaseProductViewer_OnLineItemCountChanged(object sender, EventArgs e)
		{
			// Order matters here: the count is stored, history is refreshed and products are
			// updated before AllProductsRecieved is read.
			uxHiddenField_LineItemCount.Value = uxPurchaseProductViewer.ProductCount.ToString();
			RefreshHistory();
            PurchaseService.UpdatePurchaseProducts(CurrentPurchase);
			// "True" only when all products are received, the current rep holds
			// Purchasing_Edit_Request_Status and the status is not Closed. Otherwise "False".
			uxHiddenField_AllReceived.Value =
                (CurrentPurchase.AllProductsRecieved && 
                (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Request_Status)
                || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Request_Status))
                && CurrentPurchase.Status.Type != PurchaseStatusTypes.Closed) ? Boolean.TrueString : Boolean.FalseString;
		}
		
		/// <summary>
		/// Disables the UI, shows who closed the purchase ("System" when ClosedBy is new) and hides
		/// the add-work-history link.
		/// </summary>
		private void LoadClosedPurchaseUI()
		{
			DisableUI();

			if (!CurrentPurchase.ClosedBy.IsNew)
			{
				uxDateInfo.ClosedBy = CurrentPurchase.ClosedBy.DisplayName;
			}
			else
			{
				uxDateInfo.ClosedBy = "System";
			}

			lbAddWorkHistory.Visible = false;
		}

        /// <summary>
        /// When the config enables the rep history dialog and it has not been handled yet,
        /// registers a startup script that opens it and loads it with the purchase and
        /// PreInsertIds. The method returns true on both paths.
        /// </summary>
        private bool HandleSaveDialog()
        {
            if (Config.SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled && !SaveDialogHandled)
            {
                ScriptManager.RegisterStartupScript(
                    this,
                    GetType(),
                    "openSaveDialog",
                    "FenvoliaDialog.open(dialogSave_ClientID, 'Purchase Save');",
                    true);

                uxSaveDialog.HandleLoad(CurrentPurchase, uxPurchaseProductViewer.PreInsertIds);
            }

            return true;
        }

		protected void dialogSavePurchase_SaveDialogCompleted(object sender, UI.PurchasePages.UserControls.SavePurchase.SavePurchaseEventArgs e)
		{
			// Each comment and time value is copied only when the dialog supplied a non-empty
			// string, so blank entries keep earlier hidden-field values.
			if (!string.IsNullOrEmpty(e.WorkHistoryComment))
				uxHiddenField_SaveDialogWorkHistory.Value = e.WorkHistoryComment;
			if (!string.IsNullOrEmpty(e.CustomerWorkHistoryComment))
				uxHiddenField_SaveDialogCustomerWorkHistory.Value = e.CustomerWorkHistoryComment;
			if (!string.IsNullOrEmpty(e.HoursWorked))
				uxHiddenField_TimeWorkedHr.Value = e.HoursWorked;
			if (!string.IsNullOrEmpty(e.MinutesWorked))
				uxHiddenField_TimeWorkedMin.Value = e.MinutesWorked;
            // These three checks test the hidden field's current value, not the event's. So the
            // dialog's vendor product, rate and purchase product ids are written only into fields
            // that already hold a value.
            if (!string.IsNullOrEmpty(uxHiddenField_VendorProductId.Value))
                uxHiddenField_VendorProductId.Value = e.VendorProductID;
            if (!string.IsNullOrEmpty(uxHiddenField_VendorRate.Value))
                uxHiddenField_VendorRate.Value = e.Rate;
            if (!string.IsNullOrEmpty(uxHiddenField_PurchaseProductId.Value))
                uxHiddenField_PurchaseProductId.Value = e.PurchaseProductID;
					
			// The flag is set before saving so that a later HandleSaveDialog call does not open
			// the dialog again.
			SaveDialogHandled = true;
			SavePurchase(CloseWindow);
		}

        protected void uxLinkButton_ViewServiceHierarchy_Click(object sender, EventArgs e)
        {
            // Opens the service hierarchy dialog for the current purchase.
            uxServiceHierarchyDialog.ShowServiceHierarchyDialogDialog(CurrentPurchase);
        }

	}
}
