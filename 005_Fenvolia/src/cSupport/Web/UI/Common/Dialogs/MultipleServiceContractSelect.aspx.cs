/*
 * Lets the user choose several service contracts. Page_Load pre-selects contracts from the
 * comma-separated PreSelectedIDs query value, skipping empty entries. The OK handler sends the
 * chosen identifiers back as one comma-joined string to a client doReturn function.
 */
using System;
using System.Web.UI;
using System.Windows.Forms;

using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class MultipleServiceContractSelect : LicensedPageBase
    {
        #region Event Handlers

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Page.Request.QueryString["PreSelectedIDs"] != null && Page.Request.QueryString["PreSelectedIDs"] != "")
            {
                string[] preSelectedIDs = Page.Request.QueryString["PreSelectedIDs"].Split(new char[] { ',' });
                foreach (string id in preSelectedIDs)
                {
                    if (id != "")
                    {
                        // Each pre-selected ServiceContract carries only its identifier; a
                        // non-numeric entry makes Int32.Parse throw.
                        uxServiceContractSelect.PreSelectedServiceContracts.Add(new ServiceContract(Int32.Parse(id)));
                    }
                }
            }
        }

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Returns an ID string of the selected service contracts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_OK_Click(object sender, System.EventArgs e)
        {
            StringBuilder returnString = new StringBuilder();

            foreach (ServiceContract serviceContract in uxServiceContractSelect.SelectedServiceContracts)
            {
                returnString.AppendFormat("{0},", serviceContract.Identifier.ToString());
            }
            // TrimEnd drops the trailing comma each identifier gets, so contracts 4 and 11 give
            // doReturn('4,11'), and an empty selection gives doReturn('').
            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "doReturnFunction", "doReturn('" + returnString.ToString().TrimEnd(new char[] { ',' }) + "');", true);
        }

        #endregion
    }
}
