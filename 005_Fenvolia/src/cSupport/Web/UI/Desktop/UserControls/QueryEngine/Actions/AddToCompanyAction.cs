using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{
    /// <summary>
    /// Toolbar action that opens the dialog linking a contact to a company.
    /// </summary>
    internal class AddToCompanyAction : ActionBase
    {
        internal AddToCompanyAction(Control container, QueryEngineModule module) :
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
                return "Add to Company";
            }
        }

        ///<summary>
        ///This is the command name of the image button.  The onclick will recieve this command name in the CommandEvents class.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "AddToCompany";
            }
        }

        public override string ClientClick
        {
            get
            {
                // Only the Contact module assigns Path here; other modules leave Path at whatever
                // value it already had.
                switch ((int)Module)
                {
                    case QueryEngineModule.Customers:
                        Path = "~/Customer/dialogs/AddCompany.aspx";
                        break;
                }
                // The first script argument is empty here, and the other literal arguments differ
                // from the permission actions. Path is resolved against Container, and "return
                // false;" cancels the postback so only the dialog script runs.
                return string.Format("doViewAction('', '660', '480', 0, '{0}'); return false;", Container.ResolveClientUrl(Path));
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
                return "~/Desktop/Images/QueryEngine/AddParentCompany.png";
            }
        }
    }
}
