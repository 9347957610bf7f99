using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the selected entries, each in its own page.
    /// </summary>
    internal class OpenDocumentAction : ActionBase
    {
        internal OpenDocumentAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Open";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "Open";
            }
        }

        /// <summary>
        /// The entry page is given with its "?ID=" so the client script appends each selected identifier. A module not listed keeps Path at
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
                        Path = "~/Incident/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Customers:
                        Path = "~/Customer/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Companies:
                        Path = "~/Company/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Problems:
                        Path = "~/Problem/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Changes:
                        Path = "~/Change/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Purchases:
                        Path = "~/Purchase/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Products:
                        Path = "~/Product/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Assets:
                        Path = "~/Asset/Asset.aspx?ID=";
                        break;
                    case QueryEngineModule.KnowledgeEntries:
                        Path = "~/KBase/KnowledgeEntry.aspx?ID=";
                        break;
                    case QueryEngineModule.Headlines:
                        Path = "~/Headlines/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.ServiceContracts:
                        Path = "~/ServiceContract/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.ConfigurationItems:
                        Path = "~/ConfigurationItem/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.Correspondence:
                        Path = "~/Correspondence/Default.aspx?ID=";
                        break;
                    case QueryEngineModule.ArchivedIncidents:
                        Path = "~/Archive/dialogs/ArchivedIncident.aspx?ID=";
                        break;
                }
                // The client script opens the entry page once per selected identifier.
                return string.Format("doOpenAction('{1}', '{0}'); return false;", Container.ResolveClientUrl(Path), ((int)Module).ToString());
            }
        }

        ///<summary>
        ///The url of the image.
        ///</summary>
        public override string ImageUrl
        {
            get
            {
                return "~/Desktop/Images/QueryEngine/OpenDocument.png";
            }
        }
    }
}
