namespace Fenvolia.Desktop.UserControls.Configuration.Purchasing
{
    public partial class VendorProductImport
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Vendors;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_VendorType;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Vendors;
        protected global::System.Web.UI.WebControls.Label uxLabel_VendorMessage;
        protected global::System.Web.UI.WebControls.Label uxLabel_FileUpload;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile uxInput_FileUpload;
        protected global::System.Web.UI.WebControls.Button uxButton_LoadFile;
        protected global::System.Web.UI.WebControls.Label uxLabel_FileWarning;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Products;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_FileName;
        protected global::System.Web.UI.WebControls.Label uxLabel_Worksheet;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Worksheets;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_MappingMessage;
        protected global::System.Web.UI.WebControls.Label uxLabel_MappingMessage;
        protected global::System.Web.UI.WebControls.Label uxLabel_ExcelColumns;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_ExcelColumns;
        protected global::System.Web.UI.WebControls.Label uxLabel_cSupportColumns;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_cSupportColumns;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_PushRight;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_PushLeft;
        protected global::System.Web.UI.WebControls.Label uxLabel_MappedColumns;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_MappedColumns;
        protected global::System.Web.UI.WebControls.Button uxButton_Populate;
        protected global::System.Web.UI.WebControls.Button uxButton_Import;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ProcessingMessage;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxFenvoliaGridView_Import;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
