using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the dialog deleting the selected entries.
    /// </summary>
    internal class DeleteDocumentAction : ActionBase
    {
        internal DeleteDocumentAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Delete";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "Delete";
            }
        }

        /// <summary>
        /// Work items without a delete dialog of their own (problems, changes, purchases) share DeleteWorkItem, told the kind by workItemType. A module not listed keeps Path at
        /// its current value (empty by default). "return false;" cancels the postback, so only the
        /// script runs.
        /// </summary>
        public override string ClientClick
        {
            get
            {
                switch ((int)Module)
                {
                    case QueryEngineModule.Incidents:
                        Path = "~/Incident/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.Customers:
                        Path = "~/Customer/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.Companies:
                        Path = "~/Company/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.Problems:
                        Path = "~/Common/dialogs/DeleteWorkItem.aspx?workItemType=problem";
                        break;
                    case QueryEngineModule.Changes:
                        Path = "~/Common/dialogs/DeleteWorkItem.aspx?workItemType=change";
                        break;
                    case QueryEngineModule.Purchases:
                        Path = "~/Common/dialogs/DeleteWorkItem.aspx?workItemType=purchase";
                        break;
                    case QueryEngineModule.Products:
                        Path = "~/Product/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.Assets:
                        Path = "~/Asset/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.SoftwareLicenseProfile:
                        Path = "~/Asset/dialogs/DeleteSoftwareLicense.aspx";
                        break;
                    case QueryEngineModule.DynamicAssetScan:
                    case QueryEngineModule.InventoryAssetScan:
                        Path = "~/Common/Asset/dialogs/DeleteAssetScan.aspx";
                        break;
                    case QueryEngineModule.AssetScanComparison:
                        Path = "~/Common/Asset/dialogs/DeleteScanComparison.aspx";
                        break;
                    case QueryEngineModule.Headlines:
                        Path = "~/Headlines/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.KnowledgeEntries:
                        Path = "~/KBase/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.ServiceContracts:
                        Path = "~/ServiceContract/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.ConfigurationItems:
                        Path = "~/ConfigurationItem/dialogs/Delete.aspx";
                        break;
                    case QueryEngineModule.SurveyRequests:
                        Path = "~/Common/dialogs/DeleteSurvey.aspx?type=request";
                        break;
                    case QueryEngineModule.SurveyResponses:
                        Path = "~/Common/dialogs/DeleteSurvey.aspx?type=response";
                        break;
                }
                // The module's number goes first, so the dialog knows what the posted identifiers are.
                return string.Format("doViewAction('{1}', '500', '295', 0, '{0}'); return false;", Container.ResolveClientUrl(Path), ((int)Module).ToString());
            }
        }

        ///<summary>
        ///The url of the image.
        ///</summary>
        public override string ImageUrl
        {
            get
            {
                return "~/Desktop/Images/QueryEngine/DeleteDocument.png";
            }
        }
    }
}
