/*
 * Decides at load how the service contract picker dialog presents itself, based on whether the
 * user may create courtesy tickets and whether the picker has any rows. With nothing to pick and
 * no courtesy option, the dialog hands control straight back to client script. With a courtesy
 * option but no contracts, it swaps to the no-contracts panel.
 */
#region Using Directives

using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using mivaTix.Framework.Web;
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

#endregion Using Directives

namespace Fenvolia.cSupport.Web.Common.dialogs
{
    public class SelectServiceContract : LicensedPageBase
    {
        protected ServiceContractSelect uxServiceContractSelect;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager;
        protected UpdatePanel UpdatePanel;
        protected Panel uxPanel_ExistingServiceContract;
        protected CheckBox uxCheckBox_CourtesyTicket;
        protected Button uxButton_Cancel;
        protected Panel uxPanel_NoServiceContracts;
        protected Button uxButton_MakeCourtesy;
        protected Button uxButton_None;

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The courtesy option needs both the system setting and the current rep's role, and
            // its visibility then drives both branches below.
            uxCheckBox_CourtesyTicket.Visible = SysConfig.ServiceContract.AllowCourtesyTickets &&
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_Courtesy_Tickets);

            // Neither a contract nor a courtesy ticket can be chosen, so a startup script calls
            // the client function at once and the dialog returns with nothing selected.
            if (!uxCheckBox_CourtesyTicket.Visible && uxServiceContractSelect.RowCount == 0)
            {
                ScriptManager.RegisterStartupScript(
                    Page,
                    GetType(),
                    "doReturnNoServiceContractOrCourtesy",
                    "returnNoServiceContractOrCourtesy();",
                    true);
            }
            else if (uxCheckBox_CourtesyTicket.Visible && uxServiceContractSelect.RowCount == 0)
            {
                // The list is empty but a courtesy ticket is allowed, so the empty list panel is
                // hidden in favour of the panel for the no-contracts case.
                uxPanel_ExistingServiceContract.Visible = false;
                uxPanel_NoServiceContracts.Visible = true;
            }
        }

        protected void uxButton_OK_Click(object sender, EventArgs e)
        {
            StringBuilder serviceContractIds = new StringBuilder();
        }

        #endregion Events

    }
}
