using System.Web.UI;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{

    /// <summary>
    /// Toolbar action that opens the dialog overriding the recorded data (dates, authors) of the selected work items.
    /// </summary>
    internal class DataOverrideAction : ActionBase
    {
        internal DataOverrideAction(Control container, QueryEngineModule module) :
            base(container, module)
        { }

        ///<summary>
        ///The description shown when the mouse points to the button.
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return "Data Override";
            }
        }

        ///<summary>
        ///The command name of the image button, also its ID.
        ///</summary>
        public override string CommandName
        {
            get
            {
                return "DataOverride";
            }
        }

        /// <summary>
        /// Shown only to representatives allowed to override data; the dialog reads the module from the posted txtModule field. A module not listed keeps Path at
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
                    case QueryEngineModule.Problems:
                    case QueryEngineModule.Changes:
                        Path = "~/Incident/dialogs/DataOverride.aspx";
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
                return "~/Desktop/Images/QueryEngine/DataOverride.png";
            }
        }
    }
}
