using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the dialog associating the selected customers or companies with a cost center.
    /// </summary>
    internal class AssociateCostCenterAction : ActionBase
    {
        internal AssociateCostCenterAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Associate Cost Center";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "AssociateCostCenter";
            }
        }

        /// <summary>
        /// workItemType carries the module's number (customers 2, companies 3), which the dialog switches on. A module not listed keeps Path at
        /// its current value (empty by default). "return false;" cancels the postback, so only the
        /// script runs.
        /// </summary>
        public override string ClientClick
        {
            get
            {
                switch ((int)Module)
                {
                    case QueryEngineModule.Customers:
                        Path = "~/Common/dialogs/AssociateCostCenter.aspx?workItemType=2";
                        break;
                    case QueryEngineModule.Companies:
                        Path = "~/Common/dialogs/AssociateCostCenter.aspx?workItemType=3";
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
                return "~/Desktop/Images/QueryEngine/AssociateCostCenter.png";
            }
        }
    }
}
