using System;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    /// <summary>
    /// The customer panel, the effective SLA and the history of the incident page, written as the
    /// change page (ChangePage.PostBackAndLoad.cs, ChangePage.InitTicket.aspx.cs, ChangePage.Approvals.aspx.cs) writes them.
    /// </summary>
    public partial class IncidentPage
    {
        /// <summary>
        /// Grab all the common Customer fields and format them accordingly and assign the values.
        /// </summary>
        private void LoadCustomerFieldValues()
        {
            // Customer details are filled only for a loaded customer. For an unset customer, the
            // email visibility lines below still run.
            if (!CurrentIncident.Customer.IsNew)
            {
                uxHiddenField_CustomerSource.Value = ((int)CurrentIncident.Customer.Source).ToString();
                uxHiddenField_CustomerSyncKey.Value = CurrentIncident.Customer.SynchronizationKey;

                // set company
                uxHiddenField_CompanyId.Value = CurrentIncident.Company.Identifier.ToString();

                uxLabel_CustomerCompany.Text = CurrentIncident.Company.Name;
                uxLabel_CustomerCompany.ToolTip = CurrentIncident.Company.Name;

                // Customer information
                uxLinkButton_CustomerName.Text = CurrentIncident.Customer.DisplayName;
                uxLabel_CustomerPhone.Text = CurrentIncident.Customer.Phone;
                uxLabel_CustomerLocation.Text = CurrentIncident.Customer.Location;
                uxLabel_CustomerId.Text = CurrentIncident.Customer.CustomerID;
                uxLabel_CustomerDepartment.Text = CurrentIncident.Customer.Department;
                uxLinkButton_CustomerEmail.Text = uxLabel_CustomerEmail.Text = CurrentIncident.Customer.EmailAddress;

                // show the labels; each detail is hidden when its value is empty.
                uxLabel_CustomerCompany.Visible = !String.IsNullOrEmpty(uxLabel_CustomerCompany.Text);
                uxLinkButton_CustomerName.Visible = !String.IsNullOrEmpty(uxLinkButton_CustomerName.Text);
                uxLabel_CustomerPhone.Visible = !String.IsNullOrEmpty(uxLabel_CustomerPhone.Text);
                uxLabel_CustomerLocation.Visible = !String.IsNullOrEmpty(uxLabel_CustomerLocation.Text);
                uxLabel_CustomerId.Visible = !String.IsNullOrEmpty(uxLabel_CustomerId.Text);
                uxLabel_CustomerDepartment.Visible = !String.IsNullOrEmpty(uxLabel_CustomerDepartment.Text);
                uxLinkButton_CustomerEmail.Visible = (uxLabel_CustomerEmail.Visible = !String.IsNullOrEmpty(uxLinkButton_CustomerEmail.Text));

                uxImageButton_Customer.ImageUrl = "images/bg_customer_heading.png";
            }

            // This overrides the visibility set above. The email link shows only on a saved
            // incident that has a customer and an address.
            uxLinkButton_CustomerEmail.Visible = !CurrentIncident.IsNew && !CurrentIncident.Customer.IsNew && !String.IsNullOrEmpty(uxLinkButton_CustomerEmail.Text);
            // On a new incident the plain email label shows instead of the link.
            uxLabel_CustomerEmail.Visible = CurrentIncident.IsNew || (CurrentIncident.Customer.IsNew && !String.IsNullOrEmpty(uxLinkButton_CustomerEmail.Text));
        }

        /// <summary>
        /// Shows the agreement in force for the incident (from its customer, company and category).
        /// </summary>
        private void LoadEffectiveSla()
        {
            // When the incident has no effective SLA, the link is blanked instead of showing the
            // name of an empty entity.
            if (CurrentIncident.EffectiveSla.IsNew)
            {
                uxHyperLink_EffectiveSla.Text = string.Empty;
                uxHiddenField_EffectiveSLAId.Value = string.Empty;
                return;
            }
            uxHyperLink_EffectiveSla.Text = CurrentIncident.EffectiveSla.Name;
            uxHiddenField_EffectiveSLAId.Value = CurrentIncident.EffectiveSla.Identifier.ToString();
        }

        #region RefreshHistory

        protected void RefreshHistory(Object sender, EventArgs e)
        {
            RefreshHistory();
        }

        protected void RefreshHistory()
        {
            uxHistoryViewer.HistoryType = GetHistoryTypeSelection();
            uxHistoryViewer.EntityNumber = CurrentIncident.Number;
            uxHistoryViewer.EntityIdentifier = CurrentIncident.Identifier;
            uxHistoryViewer.LoadHistory();

            // update Total Time Worked
            IncidentService.UpdateTotalTimeWorked(CurrentIncident);

            ltlTotalTimeWorkedHr.Text = (CurrentIncident.TotalTimeWorked / 60).ToString();
            ltlTotalTimeWorkedMin.Text = (CurrentIncident.TotalTimeWorked % 60).ToString();
        }

        /// <summary>
        /// The history kinds checked in the history options.
        /// </summary>
        private HistoryTypes GetHistoryTypeSelection()
        {
            var tempHistoryType = 0;
            foreach (ListItem currentListItem in uxHistoryOptionsChkList.Items)
            {
                if (currentListItem.Selected)
                {
                    tempHistoryType |= Convert.ToInt32(currentListItem.Value);
                }
            }
            return ((HistoryTypes)tempHistoryType);
        }

        /// <summary>
        /// The history kinds the history options offer (every item shown, checked or not), which
        /// the expanded history window lets the user choose from.
        /// </summary>
        private HistoryTypes GetAvailableHistoryOptions()
        {
            var tempHistoryType = 0;
            foreach (ListItem currentListItem in uxHistoryOptionsChkList.Items)
            {
                if (currentListItem.Enabled)
                {
                    tempHistoryType |= Convert.ToInt32(currentListItem.Value);
                }
            }
            return ((HistoryTypes)tempHistoryType);
        }

        #endregion
    }
}
