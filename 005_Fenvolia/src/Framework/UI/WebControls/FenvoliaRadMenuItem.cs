/*
 * Telerik RadMenu items with preset styling: most constructors add the itemNoArrow CSS class, and
 * a separate class builds a separator item.
 */
namespace Fenvolia.Framework.UI.WebControls
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Telerik.Web.UI;

    public class FenvoliaRadMenuItem : RadMenuItem
    {
        public FenvoliaRadMenuItem()
            : base()
        {
        }

        public FenvoliaRadMenuItem(string text)
            : base(text)
        {
        }

        public FenvoliaRadMenuItem(string text, string navigateUrl, bool singleRootItem)
            : base(text, navigateUrl)
        {
            // itemNoArrow is applied only when singleRootItem is true; otherwise default styling
            // is kept.
            if (singleRootItem)
            {
                this.CssClass = "itemNoArrow";
            }
        }

        public FenvoliaRadMenuItem(string text, string navigateUrl, string rootText, string menuClientID)
            : base(text)
        {
            // The navigate URL becomes a script fragment: navigateUrl "go()" with rootText "File"
            // and menuClientID "m1" gives "go(); HideMenu('File', 'm1');".
            this.NavigateUrl = string.Format("{0}; HideMenu('{1}', '{2}');", navigateUrl, rootText, menuClientID);
            this.CssClass = "itemNoArrow";
        }

        public FenvoliaRadMenuItem(string text, string navigateUrl)
            : base(text)
        {
            this.NavigateUrl = navigateUrl;
            // This overload opens its link in a new browser window.
            this.Target = "_blank";
            this.CssClass = "itemNoArrow";
        }
    }

    public class FenvoliaRadMenuSeparatorItem : RadMenuItem
    {
        public FenvoliaRadMenuSeparatorItem()
            : base()
        {
            this.IsSeparator = true;
        }
    }
}
