namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class Print
    {
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// uxPanel_PrintOptions control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel uxPanel_PrintOptions;

        /// <summary>
        /// uxLinkButton_Continue control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Continue;

        /// <summary>
        /// uxLinkButton_SelectAll control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_SelectAll;

        /// <summary>
        /// uxLinkButton_ClearAll control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ClearAll;

        /// <summary>
        /// uxCheckBoxList_DetailsPrintOptions control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_DetailsPrintOptions;

        /// <summary>
        /// uxCheckBoxList_OtherPrintOptions control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_OtherPrintOptions;

        /// <summary>
        /// uxPanel_Print control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel uxPanel_Print;

        /// <summary>
        /// uximg_Header control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlImage uximg_Header;

        /// <summary>
        /// uxLinkButton_Print control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Print;

        /// <summary>
        /// uxLinkButton_ChangeOptions control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ChangeOptions;

        /// <summary>
        /// uxLinkButton_Close control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Close;

        /// <summary>
        /// ltlTimeZone control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal ltlTimeZone;

        /// <summary>
        /// txtSelectedIdentifiers control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedIdentifiers;
    }
}
