using System;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
    /// <summary>
    /// The history options of the purchase page, written as the change page (ChangePage.PostBackAndLoad.cs)
    /// reads its own.
    /// </summary>
    public partial class PurchasePage
    {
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
    }
}
