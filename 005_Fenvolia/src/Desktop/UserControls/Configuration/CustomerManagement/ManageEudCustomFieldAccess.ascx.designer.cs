namespace Fenvolia.Desktop.UserControls.Configuration.CustomerManagement {
    
    
    public partial class ManageEudCustomFieldAccess {
        protected System.Web.UI.UpdatePanel uxUpdatePanel_ManageCustomFieldAccess;
        
        protected System.Web.UI.WebControls.Label uxLabel_EudSelection;
        
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_Eud;
        
        protected System.Web.UI.WebControls.Label uxLabel_CustomFieldDisclaimer;

        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_CustomFields;
        
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_CustomFields;
        
        protected System.Web.UI.WebControls.Button uxButton_ApplyChanges;
        
        protected System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
