using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
    /// <summary>
    /// Button drawn from an embedded sprite image. Its CSS class list is computed from the text and
    /// color and kept in ViewState, so postbacks can reuse it without recomputing.
    /// </summary>
    [System.Web.UI.ToolboxData("<{0}:FenvoliaButton runat=\"server\"></{0}:FenvoliaButton>")]
    [Designer(typeof(System.Web.UI.Design.WebControls.ButtonDesigner))]
    [System.Web.UI.ParseChildren(ChildrenAsProperties = false)]
    public class FenvoliaButton : Button
    {
        #region Public Enums

        public enum ButtonColorStyleEnum
        {
            Green,
            Grey
        }
        #endregion #Public Enums

        #region Private Enums

        private enum ButtonTextEnum
        {
            RunNow
        }
        #endregion #Private Enums

        #region Locals
        private string _text = null;
        #endregion #Locals


        #region Properties
        

        #region Private Properties
        
        /// <summary>
        /// The server relative url of the Run Now background image
        /// </summary>
        private string RunNowBackgroundImage
        {
            get
            {
                // The resource is looked up in the assembly of the runtime type, so this name must
                // match an embedded resource declared as a web resource in that assembly.
                return Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.run_now.png");
            }
        }

        /// <summary>
        /// The server relative url of the Run Now background image IE6 version
        /// </summary>
        private string RunNowBackgroundImageIE6
        {
            get
            {
                // Used only through the RunNowBackgroundImageIE6 class, which is chosen when the
                // browser type is IE6.
                return Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.run_now.gif");
            }
        }

        /// <summary>
        /// The server relative url of the Run Now (Disabled) background image
        /// </summary>
        private string RunNowDisabledBackgroundImage
        {
            get
            {
                return Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.run_now_disabled.png");
            }
        }
        

        /// <summary>
        /// CssClass that sets the background image
        /// </summary>
        private string BackgroundImageClassName
        {
            get
            {
                // Null until SetButtonStyle(true) has run at least once.
                return (string)ViewState["FenvoliaButtonBackgroundImageClassName"];                
            }
            set
            {
                ViewState["FenvoliaButtonBackgroundImageClassName"] = value;
            }
        }

        /// <summary>
        /// Contains the ButtonTextStyle enum value
        /// </summary>
        private ButtonTextEnum ButtonText
        {
            get 
            { 
                // A missing entry means RunNow, matching the documented default text.
                return (ViewState["FenvoliaButtonText"] == null) ? ButtonTextEnum.RunNow : (ButtonTextEnum)ViewState["FenvoliaButtonText"]; 
            }
            set 
            { 
                ViewState["FenvoliaButtonText"] = value; 
            }
        }
        

        /// <summary>
        /// The final CSS class that is applied
        /// </summary>
        private string CurrentStyle
        {
            get { return (string)ViewState["FenvoliaButtonCurrentStyle"]; }
            set { ViewState["FenvoliaButtonCurrentStyle"] = value; }
        }
        #endregion #Private Properties

        #region Public Properties

        /// <summary>
        /// Used to set the text that should appear on the button
        /// </summary>
        [Bindable(true),
        Category("Appearance"),
        DefaultValue("Run Now"),
        Description("The button text.")]
        public string Text
        { 
            get 
            {
                return _text;
            } 
            set 
            {
                // _text is not stored in ViewState; only the style derived from it survives a
                // postback.
                _text = value;
                if (value == "Run Now")
                    ButtonText = ButtonTextEnum.RunNow;
                else 
                    ButtonText = ButtonTextEnum.RunNow;

                // Recalculates at once so CssClass follows the new text without waiting for
                // OnLoad.
                SetButtonStyle(true);
            } 

        }


        /// <summary>
        /// Sets the color of the button to either grey or green
        /// </summary>
        [Category("Appearance"),
        Bindable(true),
        DefaultValue("Green"),
        Description("The button color: grey or green.")]
        public ButtonColorStyleEnum ButtonColor
        {
            get
            {
                // A missing entry means Green, matching the declared DefaultValue.
                return (ViewState["FenvoliaButtonColor"] == null) ? ButtonColorStyleEnum.Green : (ButtonColorStyleEnum)ViewState["FenvoliaButtonColor"]; 
            }
            set
            {
                ViewState["FenvoliaButtonColor"] = value; 
                // Recalculates at once so CssClass follows the new color.
                SetButtonStyle(true);
            }
        }
        #endregion #Public Properties
        #endregion #Properties







        #region Methods
        
        #region Private Methods

        /// <summary>
        /// Calculates the CSS class that sets the background image
        /// </summary>
        private void CalculateBackgroundImageStyles()
        {
            BackgroundImageClassName = GetBackgroundImageClassName(ButtonText, ButtonColor);
        }


        /// <summary>
        /// Returns the CSS class used to set background image
        /// </summary>
        private string GetBackgroundImageClassName(ButtonTextEnum buttonTextStyle, ButtonColorStyleEnum buttonColorStyle)
        {
            StringBuilder backgroundImageClassName = new StringBuilder();

            if (buttonTextStyle == ButtonTextEnum.RunNow)
                backgroundImageClassName.Append("RunNow");
            else
                backgroundImageClassName.Append("RunNow");

            backgroundImageClassName.Append("BackgroundImage");

            // The current handler must be a Page, or the cast throws. A browser type of "IE6"
            // gives RunNowBackgroundImageIE6, which points at the GIF instead of the PNG.
            if (((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).Request.Browser.Type == "IE6")
                backgroundImageClassName.Append("IE6");

            return backgroundImageClassName.ToString();
        }


        /// <summary>
        /// Returns the mouseover CSS class
        /// </summary>
        private string GetMouseOverClass()
        {
            // Only the hover class is returned; Render adds it on mouseover and removes the same
            // class on mouseout.
            if (ButtonColor == ButtonColorStyleEnum.Green)
                return "GreenImagePositionMouseOver";
            else if (ButtonColor == ButtonColorStyleEnum.Grey)
                return "GreyImagePositionMouseOver";
            else
                return "GreenImagePositionMouseOver";
        }


        /// <summary>
        /// Calculates the CSS styles for the image, text and color
        /// </summary>
        private void CalculateCurrentStyle()
        {
            // Every part ends with a space so the names stay separate, and the background class
            // goes last. Green example: "GeneralFenvoliaButtonImageStyle RunNowWidth
            // GreenImagePositionMouseOut RunNowBackgroundImage".
            StringBuilder currentStyle = new StringBuilder("GeneralFenvoliaButtonImageStyle ");

            if (ButtonText == ButtonTextEnum.RunNow)
                currentStyle.Append("RunNowWidth ");

            if (ButtonColor == ButtonColorStyleEnum.Green)
                currentStyle.Append("GreenImagePositionMouseOut ");
            else if (ButtonColor == ButtonColorStyleEnum.Grey)
                currentStyle.Append("GreyImagePositionMouseOut ");
            else
                currentStyle.Append("GreenImagePositionMouseOut ");

            // CalculateBackgroundImageStyles must run first, because it fills this value.
            currentStyle.Append(BackgroundImageClassName);

            CurrentStyle = currentStyle.ToString();
        }


        /// <summary>
        /// Sets the correct background image strings and css styles.
        /// </summary>
        /// <param name="recalculate">Should be TRUE when a change even occurs (ie first page load, a property is changed, mouse over or mouse out)</param>
        private void SetButtonStyle(bool recalculate)
        {
            if (recalculate)
            {
                CalculateBackgroundImageStyles();
                CalculateCurrentStyle();
            }
            // With recalculate false, the class list comes from ViewState as it was saved on an
            // earlier request.
            CssClass = CurrentStyle;
        }


        #region Background Images CSS SECTION
        
        /// <summary>
        /// Returns the full style tag that includes all the background image css.
        /// Only return the css. We cannot attach it here.
        /// </summary>
        private string GetBackgroundImageStyleTagContent()
        {

            // Braces are doubled because the text passes through String.Format; {0}, {1} and {2}
            // are the normal, disabled and IE6 image URLs. The vertical sprite offsets are -2px
            // for green, -73px for green hover or disabled, -146px for grey, and -219px for grey
            // hover or disabled. Each MouseOver rule follows its MouseOut rule with equal
            // specificity, so the added hover class wins.
            return String.Format(
            @"<style type=""text/css"">
                .GeneralFenvoliaButtonImageStyle
                {{
                  background-color: Transparent;
                  background-repeat: no-repeat;
                  height: 30px;
                  border: none;
                }}
                .RunNowWidth
                {{
                  width: 75px;
                }}
                .GreenImagePositionMouseOut
                {{
                    background-position: -6px -2px;
                }}

                .GreenImagePositionMouseOut.cSupportDisabled
                {{
                    background-position: -6px -73px;
                }}
                
                .GreenImagePositionMouseOver
                {{
    	            background-position: -6px -73px;
                }}
               
                .GreyImagePositionMouseOut
                {{
    	            background-position: -6px -146px;
                }}

                .GreyImagePositionMouseOut.cSupportDisabled
                {{
    	            background-position: -6px -219px;
                }}
                
                .GreyImagePositionMouseOver
                {{
    	           background-position: -6px -219px;
                }}
                .RunNowBackgroundImage
                {{
                    background-image: url({0});
                }}  
                .RunNowBackgroundImage.cSupportDisabled
                {{
                    background-image: url({1});
                }} 
                .RunNowBackgroundImageIE6
                {{
                    background-image: url({2});
                }}  
               </style>",
                RunNowBackgroundImage, RunNowDisabledBackgroundImage, RunNowBackgroundImageIE6);
        }
        #endregion #Background Images CSS SECTION
        #endregion #Private Methods




        #region Protected Methods
        
        #region Event Handlers

        /// <summary>
        /// Sets the button style, recalculating it on the first load
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The first request computes and stores the classes. Postbacks reuse the stored ones,
            // since ViewState has been loaded by the time OnLoad runs.
            if (!Page.IsPostBack)
            {
                //OnLoad is excellent place to calculate the background image url and css styles
                //there are several variables and methods that i depend on prior to postback.
                SetButtonStyle(true);
            }
            else
            {
                SetButtonStyle(false);
            }

            
            
        }

        /// <summary>
        /// Add the background image style tag to the header
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The style block is added to the head, so the head must be a server control.
            if (Page.Header == null)
                throw new Exception("The head tag of the page must have runat=\"server\"");

            // The fixed ID means only the first button on a page adds the style block; later
            // buttons find it and skip.
            if (Page.Header.FindControl("FenvoliaButtonCSS") == null)
            {
                LiteralControl literal1 = new LiteralControl(String.Format ("{0}{1}",Environment.NewLine, GetBackgroundImageStyleTagContent()));
                literal1.ID = "FenvoliaButtonCSS";
                Page.Header.Controls.Add(literal1);
            }
        }

        /// <summary>
        /// Adds the background mouseover style using BackgroundImageXXX class.
        /// Adds the onclientclick event that removes the BackgroundImageXXX class and replaces it with the BackgroundImageXXX.cSupportDisabled class.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            //Add mouse over and mouse out styles.
            Attributes.Add("onmouseover", String.Format("$({0}).addClass('{1}');",
                ClientID,
                GetMouseOverClass()));

            // Removes only the hover class, leaving the MouseOut position class from CssClass in
            // effect.
            Attributes.Add("onmouseout", String.Format("$({0}).removeClass('{1}');",
                ClientID,
                GetMouseOverClass()));

            //remove background image and add the disabled version when the button is clicked
            Attributes.Add("onclick", String.Format("$({0}).removeClass('{1}');$({0}).addClass('{2}')",
                ClientID,
                "RunNowBackgroundImage",
                "RunNowBackgroundImage cSupportDisabled"));

            base.Render(writer);
        }


        #endregion #EventHandlers
        #endregion #Protected Methods


        #endregion #Methods
    }
}
