/*
 * Lets the user choose several companies. Page_Load pre-selects companies from the comma-separated
 * PreSelectedIDs query value, skipping empty entries. On the first request it also stores any
 * ServiceContractContactType query value in a hidden field. The OK handler returns the chosen
 * identifiers as one comma-joined string through a client doReturn function.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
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
    public partial class MultipleCompanySelect : LicensedPageBase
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
                        // Only the identifier is set on each pre-selected Company; a non-numeric
                        // entry makes Int32.Parse throw.
                        uxCompanySelect.PreSelectedCompanies.Add(new Company(Int32.Parse(id)));
                    }
                }
            }

            if (Page.IsPostBack == false && string.IsNullOrEmpty(Request.QueryString["ServiceContractContactType"]) == false)
            {
                // Set only on the first request; after that the hidden field carries the value
                // across postbacks.
                uxHiddenField_ServiceContractContactType.Value = Request.QueryString["ServiceContractContactType"];
            }
        }
        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Returns an ID string of the selected companies
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_OK_Click(object sender, System.EventArgs e)
        {
            StringBuilder returnString = new StringBuilder();

            foreach (Company company in uxCompanySelect.SelectedCompanies)
            {
                returnString.AppendFormat("{0},", company.Identifier.ToString());
            }
            // TrimEnd removes the comma left after the last identifier, so companies 2 and 9 give
            // doReturn('2,9'), and no selection gives doReturn('').
            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "doReturnFunction", "doReturn('" + returnString.ToString().TrimEnd(new char[] {','}) + "');", true);
        }


        #endregion

    }

	
			
		
}
