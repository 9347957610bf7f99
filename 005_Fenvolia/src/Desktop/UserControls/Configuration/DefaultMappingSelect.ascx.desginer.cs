namespace Fenvolia.Desktop.UserControls.Configuration {
    
    
    public partial class DefaultMappingSelect {
        
        /// <summary>
        /// uxDiv_GridViewWrapper control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridViewWrapper;
        
        /// <summary>
        /// uxGridView_Mappings control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Mappings;
        
        /// <summary>
        /// uxObjectDataSource_Mappings control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Mappings;
        
        /// <summary>
        /// uxHiddenField_DefaultMappingId control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_DefaultMappingId;
    }
}
