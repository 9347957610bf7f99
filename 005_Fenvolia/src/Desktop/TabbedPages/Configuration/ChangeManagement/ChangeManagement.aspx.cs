/*
 * Lets an administrator view and edit the change-management settings held in SysConfig.Change,
 * plus the list of custom change types. On the first request Page_Load fills every control from
 * the stored configuration. Later postbacks only run event handlers, which enable, disable, show
 * or hide dependent controls. uxButton_Save_Click copies the controls back into SysConfig.Change,
 * saves it together with the custom number settings in one transaction, then reloads SysConfig.
 * The change-type grid is fed by an ObjectDataSource whose Selecting, Select and Selected steps
 * share the collection and the _addNewChangeType flag, and rows are saved in RowUpdating.
 */
#region USING DIRECTIVES

using System;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.Desktop.UserControls.Configuration;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.cSupport.Web.Desktop.UserControls.Configuration;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;

#endregion

namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
    public class ChangeManagement : LicensedPageBase
    {
        /// <summary>
        /// Set only by uxLinkButton_AddChangeType_Click and read by the data-source Selected and
        /// grid DataBound handlers within the same request. ASP.NET builds a new page instance for
        /// each request, so the flag starts false again on the next postback and the blank row
        /// shows only once.
        /// </summary>
        private Boolean _addNewChangeType = false;

        protected DefaultMappingSelect uxMappingSelect_DefaultMapping;
        protected ScriptManagerProxy uxScriptManagerProxy;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
        protected Telerik.Web.UI.RadPageView uxPageViewBasics;
        protected UpdatePanel uxUpdatePanel_Basics;
        protected PlaceHolder uxPlaceHolder_Basics;
        protected Label uxLabel_CloseIncidents;
        protected RadioButtonList uxRadioButtonList_CloseIncidents;
        protected Label uxLabel_IncidentStatus;
        protected DropDownList uxDropDownList_IncidentClosedStatus;
        protected PlaceHolder uxPlaceHolder_ProblemClosure;
        protected Label uxLabel_CloseProblems;
        protected RadioButtonList uxRadioButtonList_CloseProblems;
        protected Label uxLabel_ProblemStatus;
        protected DropDownList uxDropDownList_ProblemClosedStatus;
        protected Label uxLabelEnableCustomNumber;
        protected RadioButtonList uxRBLEnableCustomChangeNumber;
        protected Label uxLabel_UseCustFields;
        protected RadioButtonList uxRadioButtonList_UseCustFields;
        protected Label uxLabel_CustomFieldTabName;
        protected TextBox uxTextBox_CustomFieldTabName;
        protected Label uxLabelInheritCustomFields;
        /// <summary>
        /// Declared as a RadioButtonList despite its name; index 0 stands for inheriting custom
        /// field values, both when loaded and when saved.
        /// </summary>
        protected RadioButtonList uxDropDownListInheritCustomFields;
        protected Label uxLabel_IncludeCustWorkHistory;
        protected RadioButtonList uxRadioButtonList_IncludeCustWorkHistory;
        protected Label uxLabel_IncludeWorkHistoryNotes;
        protected RadioButtonList uxRadioButtonList_IncludeWorkHistoryNotes;
        protected PlaceHolder uxPlaceHolder_SlaWinner;
        protected Label uxLabel_CustomerCategorySlaWinner;
        protected RadioButtonList uxRadioButtonList_CustomerCategorySlaWinner;
        protected Label uxLabel_DefaultAssigneeOption;
        protected RadioButtonList uxRadioButtonList_DefaultAssignee;
        protected PlaceHolder uxPlaceHolder_DefaultAssignee;
        protected LinkButton uxLinkButton_DefaultAssignee;
        protected Label uxLabel_DefaultAssignee;
        protected Label uxLabel_ScheduledImpInterval;
        protected TextBox uxTextbox_ScheduledImpInterval;
        protected Label uxLabel_ReviewInterval;
        protected TextBox uxTextbox_ReviewInterval;
        protected Label uxLabel_DueInterval;
        protected TextBox uxTextbox_DueInterval;
        protected Label uxLabel_DefaultStatus;
        protected DropDownList uxDropDownList_DefaultStatus;
        protected Label uxLabel_DefaultChangeType;
        protected DropDownList uxDropDownList_DefaultChangeType;
        protected LinkButton uxLinkButton_DefaultMapping;
        protected Label uxLabel_DefaultMappingImpact;
        protected Label uxLabel_DefaultMappingImpactName;
        protected Label uxLabel_DefaultMappingUrgency;
        protected Label uxLabel_DefaultMappingUrgencyName;
        protected Label uxLabel_DefaultMappingPriority;
        protected Label uxLabel_DefaultMappingPriorityName;
        protected HtmlGenericControl uxdiv_DisplayAssetsTab;
        protected Label uxLabel_DisplayAssetsTab;
        protected RadioButtonList uxRadioButtonList_DisplayAssetsTab;
        protected HtmlGenericControl uxdiv_DisplayScansTab;
        protected Label uxLabel_DisplayScansTab;
        protected RadioButtonList uxRadioButtonList_DisplayScansTab;
        protected HtmlGenericControl uxdiv_DisplayConfigurationItemsTab;
        protected Label uxLabel_DisplayConfigurationItemsTab;
        protected RadioButtonList uxRadioButtonList_DisplayConfigurationItemsTab;
        /// <summary>
        /// Holds the default assignee identifier as text. Save parses it with Int32.Parse, after
        /// forcing it to "0" whenever the specific-assignee placeholder is hidden.
        /// </summary>
        protected HiddenField uxHiddenField_DefaultAssignee;
        protected Telerik.Web.UI.RadPageView uxPageViewCustomNumber;
        protected UpdatePanel uxUpdatePanelCustomNumber;
        protected CustomNumberConfig uxCustomNumberConfig;
        protected Telerik.Web.UI.RadPageView uxPageViewCustomChangeType;
        protected UpdatePanel UpdatePanel_ChangeTypes;
        protected LinkButton uxLinkButton_AddChangeType;
        protected LinkButton uxLinkButton_DeleteChangeType;
        protected FenvoliaGridView uxGridView_ChangeTypes;
        /// <summary>
        /// Its Selecting, Selected and static Select and Update members below supply and shape the
        /// rows shown in uxGridView_ChangeTypes.
        /// </summary>
        protected ObjectDataSource uxObjectDataSource_ChangeTypes;
        protected UpdatePanel updatePanel_Buttons;
        protected Panel uxPanel_Buttons;
        protected Button uxButton_Save;
        protected Panel uxPanel_MappingsButtons;
        protected Button uxButton_MappingCancel;

        protected void Page_Load( object sender, EventArgs e )
        {
            // Assigned outside the IsPostBack check, so the client script is set on every request.
            // It opens the support-rep picker in a 660 by 415 window at a URL resolved for the
            // client.
            uxLinkButton_DefaultAssignee
                .OnClientClick = String.Format( "cSupport.openWindow('{0}', 660, 415, 'winSelectSupportRep', false, false, true);",
                                                ResolveClientUrl( "~/Configuration/Options/dialogs/SelectSupportRep.aspx" ) );

            // Controls are filled only on the first request. On postbacks they keep their posted
            // values, so a user's unsaved edits are not overwritten before the handlers run.
            if( !IsPostBack )
            {
                // Runs before the visibility rules below, so hidden sections are still filled with
                // their stored values.
                HandleLoad();
                if( !SysConfig.Global.EUDEnabled )
                {
                    // Hides the grid column by position. Reordering the grid's columns in the
                    // markup would hide a different column.
                    uxGridView_ChangeTypes.Columns[3].Visible = false;
                }

                if( ! SysConfig.Asset.Enabled )
                {
                    uxdiv_DisplayAssetsTab.Visible = false;
                    uxdiv_DisplayScansTab.Visible = false;
                }

                if( ! SysConfig.Global.UseCMDB )
                {
                    uxdiv_DisplayConfigurationItemsTab.Visible = false;
                }

                if( ! SysConfig.Incident.Categories.Enabled )
                {
                    // Matches Save, which writes CustomerSLASettingsWin as true whenever
                    // categories are disabled and ignores this hidden list.
                    uxPlaceHolder_SlaWinner.Visible = false;
                }
            }
        }

        /// <summary>
        /// Fills the Basics tab first, then the custom number tab.
        /// </summary>
        private void HandleLoad()
        {
            InitBasicsTab();
            InitCustomNumberTab();
        }

        private void InitCustomNumberTab()
        {
            // ConfigSource and the host page's save-button client ID are assigned before
            // LoadFieldValues runs, so the control is configured before it loads its values.
            uxCustomNumberConfig.ConfigSource = CustomNumberConfigSourceType.Change;
            uxCustomNumberConfig.HostPageSaveButtonID = uxButton_Save.ClientID;
            uxCustomNumberConfig.LoadFieldValues();

            // Enabled is read only after LoadFieldValues has run.
            InitUIComponent( uxRBLEnableCustomChangeNumber,
                             uxCustomNumberConfig.Enabled );
        }

        /// <summary>
        /// Fills the list with positions 1 to count, each using the same text and value.
        /// selectedValue is 1-based: with count 3 and selectedValue 2 the items are "1", "2", "3"
        /// and SelectedIndex becomes 1. A selectedValue of 0 leaves the default selection.
        /// </summary>
        private void InitPositionDropDownList( DropDownList control, Int32 count, Int32 selectedValue )
        {
            control.Items.Clear();

            for( Int32 i = 1; i <= count; i++ )
            {
                control.Items.Add( new ListItem( i.ToString(), i.ToString() ) );
            }

            if( selectedValue != 0 )
            {
                control.SelectedIndex = selectedValue - 1;
            }
        }

        /// <summary>
        /// Boolean settings map to index 0 for true and 1 for false. Save reverses this with
        /// SelectedIndex == 0, so the order of items in each list must stay Yes then No.
        /// </summary>
        private void InitBasicsTab()
        {
            uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).IncludeCustomerWorkHistory ? 0 : 1;
            // The handler ignores sender and e, so it is called directly to apply the enabled
            // state that matches the index just set.
            uxRadioButtonList_IncludeCustWorkHistory_SelectedIndexChanged( null, null );
            // Runs after the handler, so the stored value replaces the index 1 the handler forces
            // when history is off. The enum's numeric value is used as the index, and Save parses
            // each item's Value back into the enum, so item order and item values must both match
            // the enum numbers.
            uxRadioButtonList_IncludeWorkHistoryNotes.SelectedIndex = (Int32)( (ChangeConfigurationBase)SysConfig.Change ).IncludeWorkHistoryNotes;

            // The problem-closure options appear only when problem management is in use.
            uxPlaceHolder_ProblemClosure.Visible = SysConfig.Global.UseProblemManagement;
            uxRadioButtonList_CloseIncidents.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).CloseIncidentOnChangeClose ? 0 : 1;
            uxRadioButtonList_CloseProblems.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).CloseProblemOnChangeClose ? 0 : 1;
            uxRadioButtonList_UseCustFields.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).UseCustomFields ? 0 : 1;
            uxRadioButtonList_CustomerCategorySlaWinner.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).CustomerSLASettingsWin ? 0 : 1;
            // Called after the custom-field index is set, so the tab-name and inherit controls
            // start in the matching enabled state.
            uxRadioButtonList_UseCustFields_SelectedIndexChanged( null, null );
            uxRadioButtonList_DisplayAssetsTab.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).DisplayAssetsTab ? 0 : 1;
            uxRadioButtonList_DisplayScansTab.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).DisplayScansTab ? 0 : 1; 
            uxRadioButtonList_DisplayConfigurationItemsTab.SelectedIndex = (  (ChangeConfigurationBase)SysConfig.Change ).DisplayConfigurationItemsTab ? 0 : 1;

            // A stored 0 is shown as an empty box, and Save turns an empty box back into 0. For
            // example, 0 shows as "" and 5 shows as "5".
            uxTextbox_DueInterval.Text = ( (ChangeConfigurationBase)SysConfig.Change ).DefaultDueInterval != 0 ? ( (ChangeConfigurationBase)SysConfig.Change ).DefaultDueInterval.ToString() : string.Empty;
            uxTextbox_ReviewInterval.Text = ( (ChangeConfigurationBase)SysConfig.Change ).DefaultReviewInterval != 0 ? ( (ChangeConfigurationBase)SysConfig.Change ).DefaultReviewInterval.ToString() : string.Empty;
            uxTextbox_ScheduledImpInterval.Text = ( (ChangeConfigurationBase)SysConfig.Change ).DefaultScheduledImplementationInterval != 0 ? ( (ChangeConfigurationBase)SysConfig.Change ).DefaultScheduledImplementationInterval.ToString() : string.Empty;

            // The labels and the selector both start from the stored mapping. If the user never
            // opens the selector, Save writes back the same mapping.
            UpdateDefaultMappingLabels( ( (ChangeConfigurationBase)SysConfig.Change ).DefaultMapping );
            uxMappingSelect_DefaultMapping.SelectedMapping = ( (ChangeConfigurationBase)SysConfig.Change ).DefaultMapping;

            // Each list is rebuilt from its service and preselects the stored value.
            InitDefaultStatusDropDownList();
            InitDefaultChangeTypeDropDownList();
            InitIncidentClosureStatusDropDownList();
            InitProblemClosureStatusDropDownList();

            // Assignee options: index 1 sets the assignee as author, index 0 means no assignee
            // (DefaultAssignee.IsNew), and index 2 names a specific rep and shows that rep's name.
            if( ( (ChangeConfigurationBase)SysConfig.Change ).SetAssigneeAsAuthor )
            {
                uxRadioButtonList_DefaultAssignee.SelectedIndex = 1;
            }
            else if( ( (ChangeConfigurationBase)SysConfig.Change ).DefaultAssignee.IsNew )
            {
                uxRadioButtonList_DefaultAssignee.SelectedIndex = 0;
            }
            else
            {
                uxRadioButtonList_DefaultAssignee.SelectedIndex = 2;
                uxPlaceHolder_DefaultAssignee.Visible = true;
                uxLabel_DefaultAssignee.Text = ( (ChangeConfigurationBase)SysConfig.Change ).DefaultAssignee.DisplayName;
            }

            // Written in all three cases. Save overwrites it with "0" when index 0 or 1 is chosen.
            uxHiddenField_DefaultAssignee.Value = ( (ChangeConfigurationBase)SysConfig.Change ).DefaultAssignee.Identifier.ToString();
            // An empty stored tab name is shown as "Custom". Save stores an empty name whenever
            // custom fields are turned off.
            uxTextBox_CustomFieldTabName.Text = string.IsNullOrEmpty( ( (ChangeConfigurationBase)SysConfig.Change ).CustomFieldsTabName ) ?
                "Custom" : ( (ChangeConfigurationBase)SysConfig.Change ).CustomFieldsTabName;
            uxDropDownListInheritCustomFields.SelectedIndex = ( (ChangeConfigurationBase)SysConfig.Change ).InheritCustomFieldValuesOnHierarchies ? 0 : 1;
        }

        /// <summary>
        /// Work history notes depend on customer work history. When history is off, the notes list
        /// is forced to index 1 and disabled along with its label, so Save stores that item's
        /// value.
        /// </summary>
        protected void uxRadioButtonList_IncludeCustWorkHistory_SelectedIndexChanged( Object sender, EventArgs e )
        {
            uxLabel_IncludeWorkHistoryNotes.Enabled = ( uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex == 0 );

            if( uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex != 0 )
            {
                uxRadioButtonList_IncludeWorkHistoryNotes.ClearSelection();
                uxRadioButtonList_IncludeWorkHistoryNotes.SelectedIndex = 1;
            }

            uxRadioButtonList_IncludeWorkHistoryNotes.Enabled = ( uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex == 0 );
        }

        /// <summary>
        /// Lists open change statuses. Each status is added, then either selected if it equals the
        /// stored default or removed again if it is pending deletion. A pending-deletion status
        /// therefore stays in the list only when it is the current default. For example, with
        /// statuses A, B (pending deletion) and C and stored default B, all three remain and B is
        /// selected.
        /// </summary>
        private void InitDefaultStatusDropDownList()
        {
            uxDropDownList_DefaultStatus.Items.Clear();

            foreach( ChangeStatus status in ChangeStatusCollectionService.Get( new ChangeStatusLoadSpan( true ), ChangeStatusTypes.Open, true, true ) )
            {
                uxDropDownList_DefaultStatus.Items.Add( new ListItem( status.Label, status.Identifier.ToString() ) );

                if( status == ( (ChangeConfigurationBase)SysConfig.Change ).DefaultStatus )
                {
                    // ClearSelection runs before SelectedIndex is set, so only one item ends up
                    // selected.
                    uxDropDownList_DefaultStatus.ClearSelection();
                    uxDropDownList_DefaultStatus.SelectedIndex = uxDropDownList_DefaultStatus.Items.Count - 1;
                }
                else if( status.PendingDeletion )
                {
                    uxDropDownList_DefaultStatus.Items.RemoveAt( uxDropDownList_DefaultStatus.Items.Count - 1 );
                }
            }
        }

        /// <summary>
        /// Same add-then-select-or-remove pattern as the status list, applied to custom change
        /// types and the stored default change type. The list is rebuilt again after every
        /// change-type save or delete.
        /// </summary>
        private void InitDefaultChangeTypeDropDownList()
        {
            uxDropDownList_DefaultChangeType.Items.Clear();

            foreach( CustomChangeType changeType in CustomChangeTypeCollectionService.Get( new CustomChangeTypeLoadSpan( true ), true ) )
            {
                uxDropDownList_DefaultChangeType.Items.Add( new ListItem( changeType.Label, changeType.Identifier.ToString() ) );

                if( changeType == ( (ChangeConfigurationBase)SysConfig.Change ).DefaultChangeType )
                {
                    uxDropDownList_DefaultChangeType.ClearSelection();
                    uxDropDownList_DefaultChangeType.SelectedIndex = uxDropDownList_DefaultChangeType.Items.Count - 1;
                }
                else if( changeType.PendingDeletion )
                {
                    uxDropDownList_DefaultChangeType.Items.RemoveAt( uxDropDownList_DefaultChangeType.Items.Count - 1 );
                }
            }
        }

        /// <summary>
        /// Same pattern for closed incident statuses compared with the stored incident closure
        /// status.
        /// </summary>
        private void InitIncidentClosureStatusDropDownList()
        {
            uxDropDownList_IncidentClosedStatus.Items.Clear();

            foreach( IncidentStatus status in IncidentStatusCollectionService.Get( new IncidentStatusLoadSpan( true ), IncidentStatusTypes.Closed, true, true ) )
            {
                uxDropDownList_IncidentClosedStatus.Items.Add( new ListItem( status.Label, status.Identifier.ToString() ) );

                if( status == ( (ChangeConfigurationBase)SysConfig.Change ).IncidentClosureStatus )
                {
                    uxDropDownList_IncidentClosedStatus.ClearSelection();
                    uxDropDownList_IncidentClosedStatus.SelectedIndex = uxDropDownList_IncidentClosedStatus.Items.Count - 1;
                }
                else if( status.PendingDeletion )
                {
                    uxDropDownList_IncidentClosedStatus.Items.RemoveAt( uxDropDownList_IncidentClosedStatus.Items.Count - 1 );
                }
            }
        }

        /// <summary>
        /// Same pattern for closed problem statuses compared with the stored problem closure
        /// status.
        /// </summary>
        private void InitProblemClosureStatusDropDownList()
        {
            uxDropDownList_ProblemClosedStatus.Items.Clear();

            foreach( ProblemStatus status in ProblemStatusCollectionService.Get( new ProblemStatusLoadSpan( true ), ProblemStatusTypes.Closed, true, true ) )
            {
                uxDropDownList_ProblemClosedStatus.Items.Add( new ListItem( status.Label, status.Identifier.ToString() ) );

                if( status == ( (ChangeConfigurationBase)SysConfig.Change ).ProblemClosureStatus )
                {
                    uxDropDownList_ProblemClosedStatus.ClearSelection();
                    uxDropDownList_ProblemClosedStatus.SelectedIndex = uxDropDownList_ProblemClosedStatus.Items.Count - 1;
                }
                else if( status.PendingDeletion )
                {
                    uxDropDownList_ProblemClosedStatus.Items.RemoveAt( uxDropDownList_ProblemClosedStatus.Items.Count - 1 );
                }
            }
        }

        /// <summary>
        /// Impact and urgency names are read through the UrgencyImpactMappingBase cast, while the
        /// priority text comes from PriorityLabel on the mapping itself.
        /// </summary>
        private void UpdateDefaultMappingLabels( UrgencyImpactMapping mapping )
        {
            uxLabel_DefaultMappingImpactName.Text = ( (UrgencyImpactMappingBase)mapping ).Impact.Name;
            uxLabel_DefaultMappingUrgencyName.Text = ( (UrgencyImpactMappingBase)mapping ).Urgency.Name;
            uxLabel_DefaultMappingPriorityName.Text = mapping.PriorityLabel;
        }

        /// <summary>
        /// The assignee placeholder is visible for any index other than 0 and 1, which with the
        /// three options means only the specific-rep choice.
        /// </summary>
        protected void uxRadioButtonList_DefaultAssignee_SelectedIndexChanged( Object sender, EventArgs e )
        {
            uxPlaceHolder_DefaultAssignee.Visible = ( uxRadioButtonList_DefaultAssignee.SelectedIndex != 0 && uxRadioButtonList_DefaultAssignee.SelectedIndex != 1 );
        }

        /// <summary>
        /// The tab name, the inherit option and their labels are usable only while custom fields
        /// are switched on (index 0).
        /// </summary>
        protected void uxRadioButtonList_UseCustFields_SelectedIndexChanged( Object sender, EventArgs e )
        {
            uxLabel_CustomFieldTabName.Enabled = ( uxRadioButtonList_UseCustFields.SelectedIndex == 0 );
            uxTextBox_CustomFieldTabName.Enabled = ( uxRadioButtonList_UseCustFields.SelectedIndex == 0 );
            uxLabelInheritCustomFields.Enabled = ( uxRadioButtonList_UseCustFields.SelectedIndex == 0 );
            uxDropDownListInheritCustomFields.Enabled = ( uxRadioButtonList_UseCustFields.SelectedIndex == 0 );
        }

        /// <summary>
        /// Flips four visibilities, swapping the Basics panel for the mapping selector and the save
        /// buttons for the mapping buttons. The pairs stay opposite only as long as they start
        /// opposite in the markup.
        /// </summary>
        protected void uxLinkButton_DefaultMapping_Click( Object sender, EventArgs e )
        {
            uxMappingSelect_DefaultMapping.Visible = !uxMappingSelect_DefaultMapping.Visible;
            uxPlaceHolder_Basics.Visible = !uxPlaceHolder_Basics.Visible;
            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// Updates only the labels. SysConfig.Change takes the new mapping when Save reads
        /// SelectedMapping. The selector and Basics are set explicitly, while the button panels are
        /// toggled.
        /// </summary>
        protected void uxMappingSelect_DefaultMapping_SelectedMappingChanged()
        {
            UpdateDefaultMappingLabels( uxMappingSelect_DefaultMapping.SelectedMapping );

            uxMappingSelect_DefaultMapping.Visible = false;
            uxPlaceHolder_Basics.Visible = true;
            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// Reverts the same four visibilities as the mapping link, returning to the Basics view.
        /// </summary>
        protected void uxButton_MappingCancel_Click( Object sender, EventArgs e )
        {
            uxMappingSelect_DefaultMapping.Visible = !uxMappingSelect_DefaultMapping.Visible;
            uxPlaceHolder_Basics.Visible = !uxPlaceHolder_Basics.Visible;
            uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
            uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
        }

        /// <summary>
        /// Copies every control into SysConfig.Change in memory before anything is persisted.
        /// Int32.Parse on a non-numeric interval or status value throws before the transaction
        /// begins, so nothing is saved in that case. For example, an empty due interval box gives 0
        /// and "7" gives 7.
        /// </summary>
        protected void uxButton_Save_Click( Object sender, EventArgs e )
        {
            ( (ChangeConfigurationBase)SysConfig.Change ).UseCustomFields = ( uxRadioButtonList_UseCustFields.SelectedIndex == 0 );
            ( (ChangeConfigurationBase)SysConfig.Change ).CustomFieldsTabName = uxRadioButtonList_UseCustFields.SelectedIndex == 0 ? uxTextBox_CustomFieldTabName.Text : string.Empty;
            ( (ChangeConfigurationBase)SysConfig.Change ).InheritCustomFieldValuesOnHierarchies = uxDropDownListInheritCustomFields.SelectedIndex == 0;
            ( (ChangeConfigurationBase)SysConfig.Change ).CloseIncidentOnChangeClose = ( uxRadioButtonList_CloseIncidents.SelectedIndex == 0 );
            ( (ChangeConfigurationBase)SysConfig.Change ).CloseProblemOnChangeClose = ( uxRadioButtonList_CloseProblems.SelectedIndex == 0 );
            ( (ChangeConfigurationBase)SysConfig.Change ).CustomerSLASettingsWin = ( SysConfig.Incident.Categories.Enabled ? ( uxRadioButtonList_CustomerCategorySlaWinner.SelectedIndex == 0 ) : true );
            ( (ChangeConfigurationBase)SysConfig.Change ).DefaultStatus = new ChangeStatus( Int32.Parse( uxDropDownList_DefaultStatus.SelectedValue ) );
            ( (ChangeConfigurationBase)SysConfig.Change ).DefaultChangeType = new CustomChangeType( Int32.Parse( uxDropDownList_DefaultChangeType.SelectedValue ) );
            ( (ChangeConfigurationBase)SysConfig.Change ).DefaultMapping = uxMappingSelect_DefaultMapping.SelectedMapping;
            ( (ChangeConfigurationBase)SysConfig.Change ).IncidentClosureStatus = new IncidentStatus( Int32.Parse( uxDropDownList_IncidentClosedStatus.SelectedValue ) );
            ( (ChangeConfigurationBase)SysConfig.Change ).ProblemClosureStatus = new ProblemStatus( Int32.Parse( uxDropDownList_ProblemClosedStatus.SelectedValue ) );
            ( (ChangeConfigurationBase)SysConfig.Change ).IncludeCustomerWorkHistory = ( uxRadioButtonList_IncludeCustWorkHistory.SelectedIndex == 0 );
            ( (ChangeConfigurationBase)SysConfig.Change ).IncludeWorkHistoryNotes = (CustomerWorkHistoryPostMethod)Int32.Parse( uxRadioButtonList_IncludeWorkHistoryNotes.SelectedItem.Value );
            ( (ChangeConfigurationBase)SysConfig.Change ).DefaultDueInterval = ( uxTextbox_DueInterval.Text != String.Empty ) ? Int32.Parse( uxTextbox_DueInterval.Text ) : 0;
            ( (ChangeConfigurationBase)SysConfig.Change ).DefaultReviewInterval = uxTextbox_ReviewInterval.Text != String.Empty ? Int32.Parse( uxTextbox_ReviewInterval.Text ) : 0;
            ( (ChangeConfigurationBase)SysConfig.Change ).DefaultScheduledImplementationInterval = uxTextbox_ScheduledImpInterval.Text != String.Empty ? Int32.Parse( uxTextbox_ScheduledImpInterval.Text ) : 0;
            ( (ChangeConfigurationBase)SysConfig.Change ).DisplayAssetsTab = uxRadioButtonList_DisplayAssetsTab.SelectedIndex == 0;
            ( (ChangeConfigurationBase)SysConfig.Change ).DisplayScansTab = uxRadioButtonList_DisplayScansTab.SelectedIndex == 0;
            ( (ChangeConfigurationBase)SysConfig.Change ).DisplayConfigurationItemsTab = uxRadioButtonList_DisplayConfigurationItemsTab.SelectedIndex == 0;
            ( (ChangeConfigurationBase)SysConfig.Change ).SetAssigneeAsAuthor = ( uxRadioButtonList_DefaultAssignee.SelectedIndex == 1 );

            // The placeholder is hidden for options 0 and 1, so the assignee is saved with
            // identifier 0 rather than a rep left in the hidden field from an earlier choice.
            if( !uxPlaceHolder_DefaultAssignee.Visible )
            {
                uxHiddenField_DefaultAssignee.Value = "0";
            }

            ( (ChangeConfigurationBase)SysConfig.Change ).DefaultAssignee = new SupportRepresentative( Int32.Parse( uxHiddenField_DefaultAssignee.Value ) );
            // Set before the transaction so the custom number save sees the chosen on or off
            // state.
            uxCustomNumberConfig.Enabled = uxRBLEnableCustomChangeNumber.SelectedIndex == 0;
            try
            {
                // Both the change configuration save and the custom number save run between
                // BeginTransaction and Commit, so a failure in either can roll back the whole set.
                TransactionManager.BeginTransaction();

                ChangeConfigurationService.Save( SysConfig.Change );
                // The custom number panel is refreshed both before and after its save, so its
                // partial-page region is re-rendered on either outcome.
                uxUpdatePanelCustomNumber.Update();

                // A false result returns early from inside the try, so the catch block does not
                // run. The rollback covers whatever was written in this transaction, including the
                // change configuration save above.
                if( !uxCustomNumberConfig.Save() )
                {
                    if( TransactionManager.InTransaction )
                    {
                        TransactionManager.ActiveTransaction.Rollback();
                    }
                    // On this path SysConfig is reloaded to drop the unsaved values, no
                    // confirmation alert is shown and the controls are not re-read.
                    SysConfig.Refresh();
                    return; // An error occured.
                }
                uxUpdatePanelCustomNumber.Update();

                // Commits only after both saves have succeeded.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch( Exception ex )
            {
                // The exception is handed to the rollback and then rethrown with throw;, which
                // keeps the original stack trace.
                if( TransactionManager.InTransaction )
                {
                    TransactionManager.ActiveTransaction.Rollback( ex );
                }
                throw;
            }

            // Reloads SysConfig from storage, so the controls refilled below reflect what was
            // actually saved.
            SysConfig.Refresh();
            ScriptManager.RegisterStartupScript( this, this.GetType(), "confirmSubmitJS", "alert('Your configuration changes have been saved and will take effect immediately.')", true );

            // Refresh the UI. Resets any values that were possibly changed without being saved.
            InitDefaultStatusDropDownList();
            InitDefaultChangeTypeDropDownList();
            // Read from the reloaded configuration rather than from the controls.
            uxLabel_DefaultAssignee.Text = ( (ChangeConfigurationBase)SysConfig.Change ).DefaultAssignee.DisplayName;
            // Applies the same "Custom" fallback as InitBasicsTab.
            uxTextBox_CustomFieldTabName.Text = string.IsNullOrEmpty( ( (ChangeConfigurationBase)SysConfig.Change ).CustomFieldsTabName ) ?
                "Custom" : ( (ChangeConfigurationBase)SysConfig.Change ).CustomFieldsTabName;


        }


        /// <summary>
        /// DataBind runs the data source's Selecting, Select and Selected steps and then the grid's
        /// DataBound handler within this request, and all of them see the flag set here.
        /// </summary>
        protected void uxLinkButton_AddChangeType_Click( Object sender, EventArgs e )
        {
            _addNewChangeType = true;
            uxGridView_ChangeTypes.DataBind();
        }

        /// <summary>
        /// Deletes each selected change type on its own. A LastChangeTypeException adds that type's
        /// label to a warning message, any other failure is dropped for that row, and the remaining
        /// rows are still processed. The default change-type list is rebuilt after each successful
        /// delete.
        /// </summary>
        protected void uxLinkButton_DeleteChangeType_Click( Object sender, EventArgs e )
        {
            StringBuilder errorMessageBuilder = new StringBuilder();
            // Loads only the fields listed here rather than the full entity.
            CustomChangeTypeLoadSpan customChangeTypeLoadSpan = new CustomChangeTypeLoadSpan( false ) { PendingDeletion = { Load = true }, Position = { Load = true }, Label = { Load = true }, Type = { Load = true } };
            CustomChangeType customChangeTypeToDelete = null;

            foreach( String changeTypeID in uxGridView_ChangeTypes.RowSelector.SelectedValues )
            {
                try
                {
                    // The grid's selected values arrive as strings and are parsed into
                    // identifiers.
                    Int32 identifer = Int32.Parse( changeTypeID );
                    customChangeTypeToDelete = CustomChangeTypeService.Get( identifer,
                                                                            customChangeTypeLoadSpan );

                    CustomChangeTypeService.Delete( customChangeTypeToDelete );
                    InitDefaultChangeTypeDropDownList();
                }
                catch( LastChangeTypeException )
                {
                    // The C# text "\\n" becomes the JavaScript escape \n, which adds a line break
                    // in the alert. Each label is JavaScript-encoded so quotes in it cannot end
                    // the script string.
                    errorMessageBuilder.Append( "\\n- " );
                    errorMessageBuilder.Append( HttpUtility.JavaScriptStringEncode( customChangeTypeToDelete.Label ) );
                }
                catch
                {
                }
            }

            // The selection is cleared before rebinding, so deleted identifiers are not still
            // selected on the rebuilt grid.
            uxGridView_ChangeTypes.RowSelector.SelectedValues.Clear();

            uxGridView_ChangeTypes.DataBind();

            if( errorMessageBuilder.Length > 0 )
            {
                // Wraps the collected labels into one alert. With failed labels A and B the script
                // reads alert('...of each type.\n- A\n- B');.
                errorMessageBuilder.Insert( 0, "alert('The following Change Types were not deleted because\\nthere must be at least one Change Type of each type." );
                errorMessageBuilder.Append( "');" );

                ScriptManager.RegisterClientScriptBlock( this.Page,
                                                        this.GetType(),
                                                        "displayMessage",
                                                        errorMessageBuilder.ToString(),
                                                        true );
            }
        }

        /// <summary>
        /// Loads the change types and passes them to the static Select method as the "changeTypes"
        /// argument. ObjectDataSource matches arguments by parameter name, so this key must equal
        /// that method's parameter name.
        /// </summary>
        protected void uxObjectDataSource_ChangeTypes_Selecting( object sender, ObjectDataSourceSelectingEventArgs e )
        {
            CustomChangeTypeCollection changeTypes = CustomChangeTypeCollectionService.Get( new CustomChangeTypeLoadSpan( true ), false );

            e.InputParameters.Add( "changeTypes", changeTypes );
        }

        /// <summary>
        /// ReturnValue is the collection returned by Select. When adding, a new Normal type is
        /// inserted at index 0 with Position one past the current count (4 existing types give
        /// Position 5), and it is placed there before the grid binds the rows.
        /// </summary>
        protected void uxObjectDataSource_ChangeTypes_Selected( object sender, ObjectDataSourceStatusEventArgs e )
        {
            CustomChangeTypeCollection changeTypes = (CustomChangeTypeCollection)e.ReturnValue;

            if( _addNewChangeType )
            {
                CustomChangeType changeType = new CustomChangeType();

                changeType.Position = changeTypes.Count + 1;
                changeType.Type = ChangeType.Normal;

                changeTypes.Insert( 0, changeType );
            }
        }

        /// <summary>
        /// Puts row 0, the blank row inserted by the Selected handler, into edit mode so the user
        /// can fill it in.
        /// </summary>
        protected void uxGridView_ChangeTypes_DataBound( object sender, EventArgs e )
        {
            if( _addNewChangeType )
            {
                uxGridView_ChangeTypes.EditIndex = 0;
            }
        }

        /// <summary>
        /// Sorts the collection in place when a sort expression is given and returns the same
        /// collection object.
        /// </summary>
        public static CustomChangeTypeCollection uxObjectDataSource_ChangeTypes_Select( CustomChangeTypeCollection changeTypes,
                                                                                                   String sortExpression )
        {
            if( !string.IsNullOrEmpty( sortExpression ) )
            {
                changeTypes.Sort( sortExpression );
            }

            return changeTypes;
        }

        /// <summary>
        /// Does nothing. The row is saved by uxGridView_ChangeTypes_RowUpdating, which the grid
        /// raises before it calls the data source update.
        /// </summary>
        public static void uxObjectDataSource_ChangeTypes_Update( Int32 Identifier,
                                                    Int32 Position,
                                                    String Label,
                                                    String EudLabel,
                                                    String Type )
        { }

        /// <summary>
        /// Rejects a missing or whitespace-only label by cancelling the update and showing an
        /// alert. Otherwise it saves the edited row.
        /// </summary>
        protected void uxGridView_ChangeTypes_RowUpdating( Object sender, GridViewUpdateEventArgs e )
        {
            if( e.NewValues[ "Label" ] == null ||
                e.NewValues[ "Label" ].ToString().Trim().Length == 0 )
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock( this.Page, this.GetType(), "labelRequired", "alert('A label is required.');", true );
                return;
            }

            // The grid is needed only to find the type drop-down in the edited row when creating a
            // new type.
            GridView changeTypeTable = sender as GridView;

            // Loads only the three fields this handler overwrites.
            CustomChangeTypeLoadSpan loadSpan = new CustomChangeTypeLoadSpan( false ) { Label = { Load = true }, Position = { Load = true }, EudLabel = { Load = true } };

            // A key of 0 marks the blank row added through the Add link, so a new entity is
            // created for it instead of being loaded.
            Int32 entityID = Int32.Parse( e.Keys[ "Identifier" ].ToString() );
            CustomChangeType changeType;

            if( entityID != 0 )
            {
                changeType = CustomChangeTypeService.Get( Int32.Parse( e.Keys[ "Identifier" ].ToString() ),
                                                                      loadSpan );
            }
            else
            {
                changeType = new CustomChangeType();

                // The type is taken from the row's drop-down text value. Any value other than the
                // three listed leaves the new entity's Type unchanged.
                switch( ( (DropDownList)changeTypeTable.Rows[ e.RowIndex ].FindControl( "uxDropDownList_ChangeTypeType" ) ).SelectedValue )
                {
                    case "Standard":
                        changeType.Type = ChangeType.Standard;
                        break;
                    case "Normal":
                        changeType.Type = ChangeType.Normal;
                        break;
                    case "Emergency":
                        changeType.Type = ChangeType.Emergency;
                        break;
                }
            }

            // The label was checked non-empty above and is stored trimmed.
            changeType.Label = e.NewValues[ "Label" ].ToString().Trim();

            // A missing EudLabel value is stored as an empty string.
            if( e.NewValues[ "EudLabel" ] != null )
            {
                changeType.EudLabel = e.NewValues[ "EudLabel" ].ToString().Trim();
            }
            else
            {
                changeType.EudLabel = String.Empty;
            }

            // Position must parse as an integer; otherwise a FormatException escapes this handler.
            changeType.Position = Int32.Parse( e.NewValues[ "Position" ].ToString() );

            try
            {
                // The default change-type list is rebuilt after a successful save so it shows the
                // new or renamed type.
                CustomChangeTypeService.Save( changeType );
                InitDefaultChangeTypeDropDownList();
            }
            catch( DuplicateEntryException ex )
            {
                // Cancelling keeps the grid from going ahead with its update. The alert quotes the
                // conflicting label taken from the exception, JavaScript-encoded. Exceptions of
                // any other type are not caught here.
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock( this.Page, this.GetType(), "duplicateEntryJS", "alert('A change type with the label \"" + HttpUtility.JavaScriptStringEncode( Convert.ToString( ex.Parameters.Get( "Label" ) ) ) + "\" already exists.')", true );
            }
        }
    }
}
