using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the page of a new entry of the view's kind.
    /// </summary>
    internal class NewDocumentAction : ActionBase
    {
        internal NewDocumentAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "New";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "New";
            }
        }

        /// <summary>
        /// Needs no selection: the entry page opens empty in a new window. A module not listed keeps Path at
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
                        Path = "~/Incident/Default.aspx";
                        break;
                    case QueryEngineModule.Customers:
                        Path = "~/Customer/Default.aspx";
                        break;
                    case QueryEngineModule.Companies:
                        Path = "~/Company/Default.aspx";
                        break;
                    case QueryEngineModule.Problems:
                        Path = "~/Problem/Default.aspx";
                        break;
                    case QueryEngineModule.Changes:
                        Path = "~/Change/Default.aspx";
                        break;
                    case QueryEngineModule.Purchases:
                        Path = "~/Purchase/Default.aspx";
                        break;
                    case QueryEngineModule.Products:
                        Path = "~/Product/Default.aspx";
                        break;
                    case QueryEngineModule.Assets:
                        Path = "~/Asset/Asset.aspx";
                        break;
                    case QueryEngineModule.KnowledgeEntries:
                        Path = "~/KBase/KnowledgeEntry.aspx";
                        break;
                    case QueryEngineModule.Headlines:
                        Path = "~/Headlines/Default.aspx";
                        break;
                    case QueryEngineModule.ServiceContracts:
                        Path = "~/ServiceContract/Default.aspx";
                        break;
                    case QueryEngineModule.ConfigurationItems:
                        Path = "~/ConfigurationItem/Default.aspx";
                        break;
                }
                // Nothing to post: the empty entry page opens in a window of its own.
                return string.Format("window.open('{0}', '_blank'); return false;", Container.ResolveClientUrl(Path));
            }
        }

        ///<summary>
        ///The url of the image.
        ///</summary>
        public override string ImageUrl
        {
            get
            {
                return "~/Desktop/Images/QueryEngine/NewDocument.png";
            }
        }
    }
}
