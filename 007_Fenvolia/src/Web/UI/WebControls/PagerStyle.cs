/*
 * Extends the table item style with pager captions and a hover color, each defaulting to the value
 * in its DefaultValue attribute. A TextAlign helper turns HorizontalAlign into a CSS text-align
 * keyword.
 */
using System.Drawing;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
    public class PagerStyle : TableItemStyle
    {
        /// <summary>
        /// The captions and colors are held in plain fields rather than the style's state bag, so
        /// the base class's state saving and copying don't include them.
        /// </summary>
        private string nextPageText = "Next >";
        private string prevPageText = "< Back";
        private string lastPageText = "Last >>";
        private string firstPageText = "<< First";
        private string modeAllText = "View All";
        private string modePageText = "View Paged";
        private Color pagerTextForeColor = Color.Blue;
        /// <summary>
        /// Parsed from the same hex string as the DefaultValue on PagerTextHoverColor, so the
        /// designer treats the initial color as unchanged.
        /// </summary>
        private Color pagerTextHoverColor = System.Drawing.ColorTranslator.FromHtml("#ffa02f");

        public PagerStyle() : base()
        {
        }

        /// <summary>
        /// Passes the owner's state bag to the base, which keeps the inherited style settings in
        /// it.
        /// </summary>
        public PagerStyle(StateBag bag) : base(bag)
        {
        }

        /// <summary>
        /// Each caption property notifies the parent when changed in the designer, and a value
        /// equal to its DefaultValue is left out of the markup the designer writes.
        /// </summary>
        [NotifyParentProperty(true), ResDescription("NextPageText")]
        [DefaultValue("Next >")]
        public string NextPageText
        {
            get {return nextPageText;}
            set {nextPageText = value;}
        }

        [Browsable(true)]
        [ResDescription("PrevPageText"), NotifyParentProperty(true)]
        [DefaultValue("< Back")]
        public string PrevPageText
        {
            get { return prevPageText; }
            set { prevPageText = value; }
        }

        [Browsable(true)]
        [ResDescription("LastPageText"), ResCategory("Pager"), NotifyParentProperty(true)]
        [DefaultValue("Last >>")]
        public string LastPageText
        {
            get { return lastPageText; }
            set { lastPageText = value; }
        }

        [Browsable(true)]
        [ResDescription("FirstPageText"), ResCategory("Pager"), NotifyParentProperty(true)]
        [DefaultValue("<< First")]
        public string FirstPageText
        {
            get { return firstPageText; }
            set { firstPageText = value; }
        }

        [Browsable(true)]
        [ResDescription("ModeAllText"), ResCategory("Pager"), NotifyParentProperty(true)]
        [DefaultValue("View All")]
        public string ModeAllText
        {
            get { return modeAllText; }
            set { modeAllText = value; }
        }

        [Browsable(true)]
        [ResDescription("ModePageText"), ResCategory("Pager"), NotifyParentProperty(true)]
        [DefaultValue("View Paged")]
        public string ModePageText
        {
            get { return modePageText; }
            set { modePageText = value; }
        }

        /// <summary>
        /// WebColorConverter lets the color be written in markup as an HTML color name or hex
        /// string.
        /// </summary>
        [ResDescription("PagerTextHoverColor"), ResCategory("Pager")]
        [Browsable(true)]
        [TypeConverter(typeof(WebColorConverter))]
        [DefaultValue(typeof(Color), "#ffa02f")]
        public Color PagerTextHoverColor
        {
            get { return pagerTextHoverColor; }
            set { pagerTextHoverColor = value; }
        }

        /// <summary>
        /// Hidden from the property grid. NotSet falls back to center, like Center, and Right gives
        /// "right"; a value outside the listed cases yields an empty string.
        /// </summary>
        [Browsable(false)]
        protected internal string TextAlign
        {
            get
            {
                string s = "";

                switch (HorizontalAlign)
                {
                    case HorizontalAlign.NotSet:
                    case HorizontalAlign.Center:
                        s = "center";
                        break;
                    case HorizontalAlign.Left:
                        s = "left";
                        break;
                    case HorizontalAlign.Right:
                        s = "right";
                        break;
                    case HorizontalAlign.Justify:
                        s = "justify";
                        break;
                }
                return s;
            }
        }
    }
}
