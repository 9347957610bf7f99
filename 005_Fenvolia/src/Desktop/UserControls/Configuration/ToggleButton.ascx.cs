using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fenvolia.Desktop.UserControls.Configuration
{
    public partial class ToggleButton : UserControl
    {
        /// <summary>
        /// Fallbacks used when ViewState or a hidden field holds nothing usable. Nothing shown
        /// assigns them, so they keep the type defaults: false, OnOff and false.
        /// </summary>
        private bool _defaultState;
        private ToggleTextEnum _defaultToggleStyle;
        private bool _defaultAutoPostBack;

        /// <summary>
        /// The full CSS class string given to the button, for example "GeneralButtonImageStyle
        /// OnImagePositionMouseOut YesNoBackgroundImage". It is kept in ViewState so it survives
        /// postbacks.
        /// </summary>
        private string OnMouseOutStyle
        {
            get { return (string) ViewState["OnMouseOutStyle"]; }
            set { ViewState["OnMouseOutStyle"] = value; }
        }

        private string BackgroundImageClassDefinition
        {
            get { return (string) ViewState["BackgroundImageClassDefinition"]; }
            set { ViewState["BackgroundImageClassDefinition"] = value; }
        }

        /// <summary>
        /// One of the class names defined in the header style block, chosen by
        /// GetBackgroundImageClassName.
        /// </summary>
        private string BackgroundImageClassName
        {
            get { return (string) ViewState["BackgroundImageClassName"]; }
            set { ViewState["BackgroundImageClassName"] = value; }
        }

        /// <summary>
        /// The image URL properties are resolved again in OnInit on every request. They supply the
        /// format arguments of the header style block.
        /// </summary>
        private string OnOffBackgroundImage
        {
            get { return (string) ViewState["OnOffBackgroundImage"]; }
            set { ViewState["OnOffBackgroundImage"] = value; }
        }

        private string OnOffDisabledBackgroundImage
        {
            get { return (string)ViewState["OnOffDisabledBackgroundImage"]; }
            set { ViewState["OnOffDisabledBackgroundImage"] = value; }
        }

        private string YesNoBackgroundImage
        {
            get { return (string) ViewState["YesNoBackgroundImage"]; }
            set { ViewState["YesNoBackgroundImage"] = value; }
        }

        private string YesNoDisabledBackgroundImage
        {
            get { return (string)ViewState["YesNoDisabledBackgroundImage"]; }
            set { ViewState["YesNoDisabledBackgroundImage"] = value; }
        }

        private string TrueFalseBackgroundImage
        {
            get { return (string) ViewState["TrueFalseBackgroundImage"]; }
            set { ViewState["TrueFalseBackgroundImage"] = value; }
        }

        private string TrueFalseDisabledBackgroundImage
        {
            get { return (string)ViewState["TrueFalseDisabledBackgroundImage"]; }
            set { ViewState["TrueFalseDisabledBackgroundImage"] = value; }
        }

        private string TrueFalseBackgroundImageIE6
        {
            get { return (string) ViewState["TrueFalseBackgroundImageIE6"]; }
            set { ViewState["TrueFalseBackgroundImageIE6"] = value; }
        }

        private string YesNoBackgroundImageIE6
        {
            get { return (string) ViewState["YesNoBackgroundImageIE6"]; }
            set { ViewState["YesNoBackgroundImageIE6"] = value; }
        }

        private string OnOffBackgroundImageIE6
        {
            get { return (string) ViewState["OnOffBackgroundImageIE6"]; }
            set { ViewState["OnOffBackgroundImageIE6"] = value; }
        }

        /// <summary>
        /// The text style to be used in toggle button.
        /// </summary>
        public enum ToggleTextEnum
        {
            /// <summary>
            /// Use On/Off text for the toggle button.
            /// </summary>
            OnOff,
            /// <summary>
            /// Use Yes/No text for the toggle button.
            /// </summary>
            YesNo,
            /// <summary>
            /// Use True/False text for the toggle button.
            /// </summary>
            TrueFalse
        }

        /// <summary>
        /// Raised when state of button is changed.  i.e.  on -> off or off -> on
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Get or Set whether the button shoud get a post back of not.
        /// </summary>
        public bool AutoPostBack
        {
            get
            {
                try
                {
                    // ViewState gives null when the value was never set, so the default applies.
                    // The catch covers a stored value of another type.
                    return (ViewState["AutoPostBack"] == null) ? _defaultAutoPostBack : (bool)ViewState["AutoPostBack"];
                }
                catch (Exception)
                {
                    //if an exeption occurs return the default
                    return _defaultAutoPostBack;
                }
            }
            set
            {
                ViewState["AutoPostBack"] = value;
                // The hidden field gets the lowercase text "true" or "false", so the client side
                // sees the same value as the server.
                uxAutoPostBack.Value = value.ToString().ToLower();
            }
        }

        /// <summary>
        /// Gets or Sets the state of the button.  If button
        /// is On, true will be returned.
        /// </summary>
        [DefaultValue(false),
        Bindable(false),
        Description("Set to 'True' if button is toggled ON. Set to 'False' otherwise."),
        Category("State")]
        public bool On
        {
            get
            {
                try
                {
                    // The state lives in a hidden field rather than ViewState, so a toggle made in
                    // the browser is read back on postback. An empty or non-boolean field makes
                    // Parse throw, and the default is returned.
                    return Boolean.Parse(uxOnState.Value);
                }
                catch (Exception)
                {
                    //if an exeption occurs return the default
                    return _defaultState;
                }
            }
            set
            {
                // The hidden field must be written first because CalculateToggleStateStyles reads
                // On back from it.
                uxOnState.Value = value.ToString().ToLower();
                CalculateToggleStateStyles();
                SetButtonStyle();

            }
        }

        /// <summary>
        /// Gets or Sets the toggle button text style.
        /// </summary>
        [Bindable(false),
        Category("Appearance"),
        Description("Choose the text displayed on the toggle button."),
        DefaultValue(ToggleTextEnum.OnOff)]
        public ToggleTextEnum ToggleText
        {
            get
            {
                try
                {
                    return (ViewState["ToggleTextStyle"] == null) ?
                        _defaultToggleStyle :
                        (ToggleTextEnum)ViewState["ToggleTextStyle"];
                }
                catch (Exception)
                {
                    //if an exeption occurs return the default
                    return _defaultToggleStyle;
                }
            }
            set
            {
                ViewState["ToggleTextStyle"] = value;
                // The enum is stored as its integer, for example YesNo gives "1". Page_Load parses
                // this back on postback.
                uxTextStyle.Value = ((int)value).ToString();
                // The class name is computed first because the state style appends it. The button
                // class is set last.
                CalculateBackgroundImageStyles();
                CalculateToggleStateStyles();
                SetButtonStyle();
            }
        }

        /// <summary>
        /// Gets or Sets the client javascript to run when the
        /// button is clicked.
        /// </summary>
        public string OnClientClick
        {
            get
            {
                try
                {
                    return (ViewState["OnClientClick"] == null) ?
                        string.Empty :
                        (string)ViewState["OnClientClick"];
                }
                catch (Exception)
                {
                    //if an exeption occurs return the default
                    return string.Empty;
                }
            }
            set
            {
                ViewState["OnClientClick"] = value;
                uxOnClientClick.Value = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            //the page must be a web page to enter this environment
            if (Page.Header == null)
            {
                // The shared style block is added to Page.Header, so a page without a server-side
                // head cannot host this control.
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            // ResolveUrl resolves these relative paths against the folder of this user control.
            YesNoBackgroundImage = ResolveUrl("Images/ToggleButton/yes_no.png");
            YesNoDisabledBackgroundImage = ResolveUrl("Images/ToggleButton/yes_no_disabled.png");
            // Only the extension changes, for example ".../yes_no.png" becomes ".../yes_no.gif".
            YesNoBackgroundImageIE6 = Path.ChangeExtension(YesNoBackgroundImage, ".gif");

            OnOffDisabledBackgroundImage = ResolveUrl("Images/ToggleButton/on_off_disabled.png");

            TrueFalseBackgroundImage = ResolveUrl("Images/ToggleButton/true_false.png");
            TrueFalseDisabledBackgroundImage = ResolveUrl("Images/ToggleButton/true_false_disabled.png");
            TrueFalseBackgroundImageIE6 = Path.ChangeExtension(TrueFalseBackgroundImage, ".gif");

            OnOffBackgroundImage = ResolveUrl("Images/ToggleButton/on_off.png");
            OnOffBackgroundImageIE6 = Path.ChangeExtension(OnOffBackgroundImage, ".gif");

            //register styles for backround images
            if (Page.Header.FindControl("ToggleButtonCSS") == null)
            {
                LiteralControl style = new LiteralControl(
                  string.Format("{0}{1}", Environment.NewLine, GetBackgroundImageStyleTagContent()));
                style.ID = "ToggleButtonCSS";
                Page.Header.Controls.Add(style);
            }

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //hook up toggle function to JS
            uxToggleButton.OnClientClick = string.Format("return ToggleState('{0}');", ClientID);

            // On the first request the stored property values are pushed into the hidden fields
            // that the browser and later postbacks read.
            if (!IsPostBack)
            {
                //set the hidden fields from stored values
                uxTextStyle.Value = ((int)ToggleText).ToString();
                // On reads this same field, so an empty field becomes "false" through the default.
                uxOnState.Value = On.ToString().ToLower();
                uxAutoPostBack.Value = AutoPostBack.ToString().ToLower();
                uxOnClientClick.Value = OnClientClick;

                //do the styles and style classes
                CalculateBackgroundImageStyles();
                CalculateToggleStateStyles();
                SetButtonStyle();
            }
            else
            {
                //set the style based on hidden field values. 
                ToggleText = (ToggleTextEnum)int.Parse(uxTextStyle.Value);
            }

            // The fixed key makes the script file be included once per page, however many
            // instances exist.
            ScriptManager.RegisterClientScriptInclude(Page,
              Page.GetType(),
              "ToggleButtonFunctionalityScript",
              ResolveClientUrl("Script/ToggleButton.js"));
        }

        protected void uxToggleButton_Click(object sender, EventArgs e)
        {
            //use the stateChanged delegate to alert that a state change occured
            if(StateChanged != null)
            {
                StateChanged(this, new EventArgs());
            }
        }

        #region Private methods

        /// <summary>
        /// Calculates the current state of the toggle button.  This
        /// includes the background image and positions for the different states.
        /// </summary>
        private void CalculateToggleStateStyles()
        {
            //toggle user control css class
            OnMouseOutStyle = GetCurrentStyle(BackgroundImageClassName);
        }

        /// <summary>
        /// Calculates the different background image styles for the
        /// buttons based on the different button states that can be
        /// present.
        /// </summary>
        private void CalculateBackgroundImageStyles()
        {
            //toggle text
            BackgroundImageClassName = GetBackgroundImageClassName(ToggleText);
        }

        /// <summary>
        /// Sets the style of the toggle button based on the input
        /// stype paramaters.
        /// </summary>
        private void SetButtonStyle()
        {
            uxToggleButton.CssClass = OnMouseOutStyle;

        }

        /// <summary>
        /// Function to get changed style for the toggle button
        /// </summary>
        private string GetCurrentStyle(string backgroundImageCssClass)
        {
            //declare a string builder class and init wtih default element
            StringBuilder styleString = new StringBuilder("GeneralButtonImageStyle ");

            //if on state append on image position to the style string
            if (On == true)
            {
                styleString.Append("OnImagePositionMouseOut ");
            }
            else
            {
                //if off state append off image position to the style string
                styleString.Append("OffImagePositionMouseOut ");
            }

            //append the background image class name passed in to the string
            styleString.Append(backgroundImageCssClass);

            //return the style string
            return styleString.ToString();
        }

        /// <summary>
        /// Function to apply or calculate the background image sytle to appear on 
        /// toggle button (i.e Based on text On/Off change the background image of
        /// toggle buton to Yes/No or True/False)
        /// </summary>
        /// <param name="textStyle">To get the toggle button style</param>
        /// <returns>backgroundImageName</returns>
        private string GetBackgroundImageClassName(ToggleTextEnum textStyle)
        {
            //initially set the image name to normal off
            string backgroundImageName = "OnOffBackgroundImage";

            //assign the background image name depending on the text style
            switch (textStyle)
            {
                case ToggleTextEnum.OnOff:
                    backgroundImageName = "OnOffBackgroundImage";
                    break;

                case ToggleTextEnum.YesNo:
                    backgroundImageName = "YesNoBackgroundImage";
                    break;

                case ToggleTextEnum.TrueFalse:
                    backgroundImageName = "TrueFalseBackgroundImage";
                    break;
            }

            //check whether browser is IE6
            if (Request.Browser.Type == "IE6")
            {
                backgroundImageName += "IE6";
            }

            return backgroundImageName;
        }

        /// <summary>
        /// css content for the control
        /// </summary>
        private string GetBackgroundImageStyleTagContent()
        {
            // Each image holds every state, and background-position selects the region: on at
            // -2px, on hover or disabled at -73px, off at -146px, off hover or disabled at -219px.
            // Placeholders {0} to {8} must match the order of the arguments below. Doubled braces
            // are literal CSS braces for string.Format. The ".cSupportDisabled" rules apply only
            // when that class is also present.
            return string.Format(
              @"<style type=""text/css"">
                .GeneralButtonImageStyle
                {{
                  background-color: Transparent;
                  background-repeat: no-repeat;
                  height: 30px;
                  width: 48px;
                  border: none;
                }}
                .OnImagePositionMouseOut
                {{
                    background-position: -6px -2px;
                }}

                .OnImagePositionMouseOut.cSupportDisabled
                {{
                    background-position: -6px -73px;
                }}
                
                .OnImagePositionMouseOver
                {{
    	            background-position: -6px -73px;
                }}
               
                .OffImagePositionMouseOut
                {{
    	            background-position: -6px -146px;
                }}

                .OffImagePositionMouseOut.cSupportDisabled
                {{
    	            background-position: -6px -219px;
                }}
                
                .OffImagePositionMouseOver
                {{
    	           background-position: -6px -219px;
                }}
                .OnOffBackgroundImage
                {{
                    background-image: url({0});
                }}  
                .YesNoBackgroundImage
                {{
                   background-image: url({1});
                }}
                .YesNoBackgroundImage.cSupportDisabled
                {{
                   background-image: url({6});
                }}     
                .TrueFalseBackgroundImage
                {{
                   background-image: url({2});
                }}   
                 .OnOffBackgroundImageIE6
                {{
                   background-image: url({3});
                }}
                .YesNoBackgroundImageIE6
                {{
                   background-image: url({4});
                }}
                .TrueFalseBackgroundImageIE6
                {{
                   background-image: url({5});
                }}
                .TrueFalseBackgroundImageIE6
                {{
                   background-image: url({5});
                }}
                .OnOffBackgroundImage.cSupportDisabled
                {{
                    background-image: url({7});
                }}
                .TrueFalseBackgroundImage.cSupportDisabled
                {{
                   background-image: url({8});
                }}</style>",
              OnOffBackgroundImage,
              YesNoBackgroundImage,
              TrueFalseBackgroundImage,
              OnOffBackgroundImageIE6,
              YesNoBackgroundImageIE6,
              TrueFalseBackgroundImageIE6,
              YesNoDisabledBackgroundImage,
              OnOffDisabledBackgroundImage,
              TrueFalseDisabledBackgroundImage);
        }

        /// <summary>
        /// Style element to be added to the page header
        /// </summary>
        private HtmlGenericControl GetBackgroundImageControl()
        {
            return new HtmlGenericControl("style")
            {
                ID = "uxBackgroundImageStyles",
                InnerHtml = string.Format(
                  @"
                .OnOffBackgroundImage
                {{
                    background-image: url({0});
                }}
                .YesNoBackgroundImage
                {{
                   background-image: url({1});
                }}   
                .TrueFalseBackgroundImage
                {{
                   background-image: url({2});
                }}   
                 .OnOffBackgroundImageIE6
                {{
                   background-image: url({3});
                }}
                .YesNoBackgroundImageIE6
                {{
                   background-image: url({4});
                }}
                .TrueFalseBackgroundImageIE6
                {{
                   background-image: url({5});
                }}
                .YesNoBackgroundImage.cSupportDisabled
                {{
                   background-image: url({6});
                }}
                .OnOffBackgroundImage.cSupportDisabled
                {{
                    background-image: url({7});
                }}
                .TrueFalseBackgroundImage
                {{
                   background-image: url({8});
                }}  ",
                  YesNoBackgroundImage,
                  TrueFalseBackgroundImage,
                  OnOffBackgroundImage,
                  YesNoBackgroundImageIE6,
                  TrueFalseBackgroundImageIE6,
                  OnOffBackgroundImageIE6,
                  YesNoDisabledBackgroundImage,
                  OnOffDisabledBackgroundImage,
                  TrueFalseDisabledBackgroundImage)
            };
        }

        #endregion
    }
}
