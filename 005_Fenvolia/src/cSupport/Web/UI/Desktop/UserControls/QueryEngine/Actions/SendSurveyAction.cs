using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the dialog sending a survey about the selected incidents or to the selected customers.
    /// </summary>
    internal class SendSurveyAction : ActionBase
    {
        internal SendSurveyAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Send Survey";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "SendSurvey";
            }
        }

        /// <summary>
        /// The dialog reads the module from the posted txtModule field. A module not listed keeps Path at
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
                    case QueryEngineModule.Customers:
                        Path = "~/Common/dialogs/SendSurvey.aspx";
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
                return "~/Desktop/Images/QueryEngine/SendSurvey.png";
            }
        }
    }
}
