using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the print dialog for the selected entries.
    /// </summary>
    internal class PrintDocumentAction : ActionBase
    {
        internal PrintDocumentAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Print";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "Print";
            }
        }

        /// <summary>
        /// The print page takes the kind of entry from workItemType, matched exactly (configurationItem keeps its capital I). A module not listed keeps Path at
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
                        Path = "~/Common/dialogs/Print.aspx?workItemType=incident";
                        break;
                    case QueryEngineModule.Problems:
                        Path = "~/Common/dialogs/Print.aspx?workItemType=problem";
                        break;
                    case QueryEngineModule.Changes:
                        Path = "~/Common/dialogs/Print.aspx?workItemType=change";
                        break;
                    case QueryEngineModule.Purchases:
                        Path = "~/Common/dialogs/Print.aspx?workItemType=purchase";
                        break;
                    case QueryEngineModule.Headlines:
                        Path = "~/Common/dialogs/Print.aspx?workItemType=headline";
                        break;
                    case QueryEngineModule.FAQs:
                        Path = "~/Common/dialogs/Print.aspx?workItemType=faq";
                        break;
                    case QueryEngineModule.ServiceContracts:
                        Path = "~/Common/dialogs/Print.aspx?workItemType=servicecontract";
                        break;
                    case QueryEngineModule.ConfigurationItems:
                        Path = "~/Common/dialogs/Print.aspx?workItemType=configurationItem";
                        break;
                }
                // The module's number goes first, so the dialog knows what the posted identifiers are.
                return string.Format("doViewAction('{1}', '800', '600', 0, '{0}'); return false;", Container.ResolveClientUrl(Path), ((int)Module).ToString());
            }
        }

        ///<summary>
        ///The url of the image.
        ///</summary>
        public override string ImageUrl
        {
            get
            {
                return "~/Desktop/Images/QueryEngine/PrintDocument.png";
            }
        }
    }
}
