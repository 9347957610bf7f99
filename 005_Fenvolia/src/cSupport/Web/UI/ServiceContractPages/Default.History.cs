using System;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
    /// <summary>
    /// The status list, the days open and the history of the service contract page, written as
    /// the incident page (IncidentPage.ExistingTicketAndMenus.aspx.cs), the SLA page (ServiceLevelAgreementPage.Helpers.aspx.cs) and
    /// the change page (ChangePage.PostBackAndLoad.cs) write theirs.
    /// </summary>
    public partial class Default
    {
        /// <summary>
        /// Fills the status list with the statuses a contract can take, in their configured order.
        /// </summary>
        private void LoadStatuses()
        {
            var statusLoadSpan = new ServiceContractStatusLoadSpan(false);
            statusLoadSpan.Label.Load = true;
            statusLoadSpan.Type.Load = true;

            // Every status type (active, closed, complete ...), not those pending deletion, in
            // their configured order.
            ServiceContractStatusCollection statusCollection = ServiceContractStatusCollectionService.Get(statusLoadSpan, false, true);

            uxDropDownList_Status.DataSource = statusCollection;
            uxDropDownList_Status.DataBind();
        }

        /// <summary>
        /// Builds a weekday mask from the day check boxes, Sunday as 1 up to Saturday as 64 (the
        /// bits of WeekDays). Example: Monday (2) and Friday (32) give 34. No day checked gives 0.
        /// </summary>
        private int GetDaysEnabled()
        {
            int result = 0;
            if (uxCheckBox_SundayEnabled.Checked)
                result = result | 1;
            if (uxCheckBox_MondayEnabled.Checked)
                result = result | 2;
            if (uxCheckBox_TuesdayEnabled.Checked)
                result = result | 4;
            if (uxCheckBox_WednesdayEnabled.Checked)
                result = result | 8;
            if (uxCheckBox_ThursdayEnabled.Checked)
                result = result | 16;
            if (uxCheckBox_FridayEnabled.Checked)
                result = result | 32;
            if (uxCheckBox_SaturdayEnabled.Checked)
                result = result | 64;

            return result;
        }

        #region RefreshHistory

        protected void RefreshHistory(Object sender, EventArgs e)
        {
            RefreshHistory();
        }

        protected void RefreshHistory()
        {
            uxHistoryViewer.HistoryType = GetHistoryTypeSelection();
            uxHistoryViewer.EntityIdentifier = CurrentServiceContract.Identifier;
            uxHistoryViewer.LoadHistory();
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
