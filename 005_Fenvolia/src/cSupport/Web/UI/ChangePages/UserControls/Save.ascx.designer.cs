namespace Fenvolia.cSupport.Web.UI.ChangePages.UserControls
{
    public partial class Save
    {
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_SaveChange;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_SpellCheck;
        protected global::Telerik.Web.UI.RadSpell uxRadSpell;
        protected global::System.Web.UI.WebControls.Panel uxPanel_WorkHistory;
        protected global::System.Web.UI.WebControls.Label uxLabel_WorkHisory;
        protected global::System.Web.UI.WebControls.Label uxLabel_TimeWorked;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_TimeWorkedHours;
        protected global::System.Web.UI.WebControls.Label uxLabel_TimeWorkedHours;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_TimeWorkedMins;
        protected global::System.Web.UI.WebControls.Label uxLabel_TimeWorkedMins;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_WorkHistoryEntry;
        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_ApplyToServiceContract;
        protected global::System.Web.UI.WebControls.Panel uxPanel_CustomerWorkHistory;
        protected global::System.Web.UI.WebControls.Label uxLabel_CustomerWorkHisory;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_CustomerWorkHistoryEntry;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ChildActions;
        protected global::System.Web.UI.WebControls.Label uxLabel_UpdateChildChanges;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_UpdateChildChanges;
        protected global::System.Web.UI.WebControls.ImageButton imgSpellDescription;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_ChildResults;
        protected global::System.Web.UI.WebControls.Panel uxPanel_OtherActions;
        protected global::System.Web.UI.WebControls.Panel uxPanel_UpdateIncidents;
        protected global::System.Web.UI.WebControls.Label uxLabel_UpdateRelatedIncidents;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_IncidentSpellCheck;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_UpdateRelatedIncidents;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_IncidentResolution;
        protected global::System.Web.UI.WebControls.Panel uxPanel_UpdateProblems;
        protected global::System.Web.UI.WebControls.Label uxLabel_UpdateRelatedProblems;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_ProblemSpellCheck;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_UpdateRelatedProblems;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_ProblemResolution;
        protected global::System.Web.UI.WebControls.Button uxButton_Continue;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_TimeWorkedRequired;
    }
}
