namespace Fenvolia.Desktop.UserControls.Configuration.Notifications
{
    
    
    public partial class CustomNotification
    {
        
        /// <summary>
        /// uxExpandField control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        
        /// <summary>
        /// uxLabel_NotificationRecipient control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label uxLabel_NotificationRecipient;
        
        /// <summary>
        /// uxCheckBoxList_NotificationRecipient control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_NotificationRecipient;
        
        /// <summary>
        /// uxLabel_DeliveryPriority control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label uxLabel_DeliveryPriority;
        
        /// <summary>
        /// uxLabel_Subject control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label uxLabel_Subject;
        
        /// <summary>
        /// uxRadioButtonList_DeliveryPriority control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_DeliveryPriority;
        
        /// <summary>
        /// uxTextBox_Subject control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_Subject;
        
        /// <summary>
        /// uxIB_SpellSubject control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ImageButton uxIB_SpellSubject;
        
        /// <summary>
        /// uxRadSpell_Subject control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Telerik.Web.UI.RadSpell uxRadSpell_Subject;
        
        /// <summary>
        /// uxRadTabStrip control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        
        /// <summary>
        /// uxRadMultiPage1 control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
        
        /// <summary>
        /// uxPageViewBody control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Telerik.Web.UI.RadPageView uxPageViewBody;
        
        /// <summary>
        /// uxLinkButton_Expand control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Expand;
        
        /// <summary>
        /// uxLinkButton_Includes control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Includes;
        
        /// <summary>
        /// gwieMailBody control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor gwieMailBody;
        
        /// <summary>
        /// uxPageViewAttachments control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Telerik.Web.UI.RadPageView uxPageViewAttachments;
        
        /// <summary>
        /// checkAttach control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBox checkAttach;
        
        /// <summary>
        /// uxButton_Submit control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button uxButton_Submit;
        
        /// <summary>
        /// uxButton_Delete control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button uxButton_Delete;
        
        /// <summary>
        /// uxButton_Cancel control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
