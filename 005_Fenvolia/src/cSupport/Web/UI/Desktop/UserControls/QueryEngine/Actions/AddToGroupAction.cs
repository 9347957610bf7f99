using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the dialog adding the selected entries to groups.
    /// </summary>
    internal class AddToGroupAction : ActionBase
    {
        internal AddToGroupAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Add to Group";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "AddToGroup";
            }
        }

        /// <summary>
        /// Assets share one membership dialog, told by its action parameter whether to add or remove. A module not listed keeps Path at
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
                        Path = "~/Customer/dialogs/AddGroup.aspx";
                        break;
                    case QueryEngineModule.Companies:
                        Path = "~/Company/dialogs/AddGroup.aspx";
                        break;
                    case QueryEngineModule.ConfigurationItems:
                        Path = "~/ConfigurationItem/dialogs/AddGroup.aspx";
                        break;
                    case QueryEngineModule.Assets:
                        Path = "~/Asset/dialogs/ModifyGroupMembership.aspx?action=Add";
                        break;
                }
                // The module's number goes first, so the dialog knows what the posted identifiers are.
                return string.Format("doViewAction('{1}', '660', '480', 0, '{0}'); return false;", Container.ResolveClientUrl(Path), ((int)Module).ToString());
            }
        }

        ///<summary>
        ///The url of the image.
        ///</summary>
        public override string ImageUrl
        {
            get
            {
                return "~/Desktop/Images/QueryEngine/AddToGroup.png";
            }
        }
    }
}
