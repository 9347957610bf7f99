using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{
    /// <summary>
    /// Toolbar action that opens the dialog granting a contact permission to view service costs.
    /// </summary>
    internal class AddServiceCostViewPermissionAction : ActionBase
    {
        internal AddServiceCostViewPermissionAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        #region Default Implementation
        #region Properties
        ///<summary>
        ///This will set description appears when the mouse point to the ahh button.  
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Add Can View Service Cost Permission";
            }
        }

        ///<summary>
        ///This is the command name of the image button.  The onclick will recieve this command name in the CommandEvents class.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "AddCanViewServiceCostPermission";
            }
        }

        public override string ClientClick
        {
            get
            {
                // Only the Contact module assigns Path here; for any other module Path keeps
                // whatever value it already had.
                switch ((int)Module)
                {
                    case QueryEngineModule.Customers:
                        Path = "~/Customer/dialogs/AddCanViewServiceCostPermission.aspx";
                        break;
                }
                // Path is app-relative (~/...), so it is resolved against Container into a URL the
                // browser can use. The trailing "return false;" cancels the button's own postback,
                // so only the dialog script runs.
                return string.Format("doViewAction('0', '500', '295', 0, '{0}'); return false;", Container.ResolveClientUrl(Path));
            }
        }
        #endregion # Properties
        #endregion # Default Implementation

        ///<summary>
        ///Set the url of the image.  Everything wlll apear next to it, depending on the CSS style.
        ///</summary>
        public override string ImageUrl
        {
            get
            {
                return "~/Desktop/Images/QueryEngine/AddCanViewServiceCostPermission.png";
            }
        }
    }
}
