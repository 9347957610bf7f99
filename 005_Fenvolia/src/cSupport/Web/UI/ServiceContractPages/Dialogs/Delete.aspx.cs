/*
 * Deletes the service contracts whose identifiers the dialog holds, once the current rep is shown
 * to have the delete role. Page_Load stores the identifiers in a hidden field when it is empty and
 * reads them back from it when it is not, so the confirm post works on the same list. The confirm
 * click loads each contract with its incidents, changes and name, deletes those that have neither
 * incidents nor changes, and collects the rest. If none were kept, a client script completes the
 * action; otherwise the prompt is replaced by links to the kept contracts.
 */
using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using System.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages.Dialogs
{
    public partial class Delete : ActionPageBase
    {
        #region Event Handlers

        private void Page_Load(object sender, EventArgs e)
        {

            if(!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Delete))
            {
                // Passing true ends the response here, so a rep without the role never reaches the
                // identifier handling below.
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // A filled hidden field means a post back: its comma-separated text is the list to act
            // on, for example "12,40" gives two identifiers.
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            }
            else
            {
                txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
            }
        }

        protected void btnConfirmDelete_Click(object sender, EventArgs e)
        {
            PerformDeletion();
        }

        #endregion

        #region Helpers

        private void PerformDeletion()
        {
            // With no identifiers nothing is deleted and no close script is sent, so the dialog
            // stays as it was.
            if (SelectedIdentifiers == null || SelectedIdentifiers.Length <= 0)
                return;

            var serviceContract = new Fenvolia.cSupport.Entities.ServiceContract();

            //track items  that couldn't be deleted
            var undeletedServiceContracts = new ServiceContractCollection();
            foreach (string identifierString in SelectedIdentifiers)
            {
                var loadSpan = new ServiceContractLoadSpan
                    {
                        Incidents = {Load = true},
                        Changes = {Load = true},
                        Name = {Load = true}
                    };

                // int.Parse throws on an identifier that is not a number, which stops the loop;
                // contracts earlier in the list stay deleted.
                serviceContract = ServiceContractService.Get(int.Parse(identifierString), loadSpan);

                if (serviceContract.Incidents.Count > 0 || serviceContract.Changes.Count > 0) // active incidents/changes
                {
                    undeletedServiceContracts.Add(serviceContract); // keep track of the SCs that couldn't be deleted
                }
                else // no incidents/changes
                {
                    ServiceContractService.Delete(serviceContract);
                }
            }

            //if no items could not be deleted, perform close operation
            if(undeletedServiceContracts.Count == 0)
            {
                // Javascript to call close function
                Page.ClientScript.RegisterClientScriptBlock(GetType(),
                                                            "closeWindowJS",
                                                            "<script language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
                return;
            }

            //show rejected items
            uxPlaceHolder_Delete.Visible = false;
            uxPlaceHolder_Message.Visible = true;
            // The words about Changes are added only when change management is turned on.
            uxLiteral_HeaderMessage.Text = string.Format("These service contracts cannot be deleted because they have active Incidents{0}.",
                                                         Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseChangeManagement ? " and/or Changes" : string.Empty);

            //build up list of rejected items and display them
            const string format = "<a href=\"javascript:void(window.open('../default.aspx?ID={0}'))\">{1}</a>";

            var messageLiteralControl = new System.Text.StringBuilder();
            for (int i = 0; i < undeletedServiceContracts.Count; i++)
            {
                // Each link opens the contract's default page in a new window; only the name is
                // HTML-encoded before it becomes link text.
                messageLiteralControl.AppendFormat(format,
                                                   undeletedServiceContracts[i].Identifier,
                                                   System.Web.HttpUtility.HtmlEncode(undeletedServiceContracts[i].Name));

                // A break goes between links but not after the last: with three kept contracts,
                // breaks follow the first and second only.
                if (undeletedServiceContracts.Count > 1 && i != undeletedServiceContracts.Count - 1)
                    messageLiteralControl.Append("<br />");
            }

            uxLiteral_Message.Text = messageLiteralControl.ToString();
        }

        #endregion
    }
}
