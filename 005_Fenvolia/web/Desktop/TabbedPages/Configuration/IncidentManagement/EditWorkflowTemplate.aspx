<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement.EditWorkflowTemplate" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Edit Workflow Template" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/DefaultMappingSelect.ascx" TagPrefix="uc" TagName="DefaultMappingSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Label ID="lblTitle" runat="server" Text="Workflow Template" />
<asp:Label ID="lblAutoClose" runat="server" Text="Auto Close:" />
<asp:RadioButtonList ID="rbAutoClose" runat="server" />
<asp:Label ID="lblAutoRecordTime" runat="server" Text="Auto Record Time:" />
<asp:RadioButtonList ID="rbAutoRecordTime" runat="server" />
<asp:Label ID="lblTimeWorked" runat="server" Text="Time Worked:" />
<asp:TextBox ID="txtTimeWorkedHr" runat="server" />
<asp:TextBox ID="txtTimeWorkedMinutes" runat="server" />
<div id="idAutoClose" runat="server"></div>
<div id="idAutoRecordTime" runat="server"></div>
<div id="idTimeWorked" runat="server"></div>
<asp:PlaceHolder ID="phAutoCloseOptions" runat="server" />
<asp:HiddenField ID="uxHiddenField_DefaultAssignee" runat="server" />
<asp:HiddenField ID="uxHiddenField_DefaultGroupId" runat="server" />
<asp:HiddenField ID="uxHiddenField_HasChildren" runat="server" />
<input type="hidden" id="txtTemplateGuid" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Advanced" PageViewID="uxPageViewAdvanced" /><telerik:RadTab Text="Format" PageViewID="uxPageViewFormat" /><telerik:RadTab Text="Attachments" PageViewID="uxPageViewAttachments" /></Tabs></telerik:RadTabStrip>
<uc:ExpandField ID="uxExpandField" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewFormat" runat="server">
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Header');" />
<uc:FENVOLIAEditor ID="uxEditor_Header" runat="server" />
<asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Footer');" />
<uc:FENVOLIAEditor ID="uxEditor_Footer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Basics" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblTemplateName" runat="server" Text="Template Name:" />
<asp:TextBox ID="txtTemplateName" runat="server" />
<asp:ImageButton ID="uxImageButton_txtTemplateNameSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Name');" />
<telerik:RadSpell ID="uxRadSpell_Name" runat="server" ControlToCheck="txtTemplateName" ButtonType="None" />
<div id="uxDiv_Category" runat="server">
<uc:CategorySelect ID="uxCategorySelect" runat="server" />
</div>
<div id="uxDiv_CallScriptOption" runat="server">
<asp:CheckBox ID="uxCheckBox_DisplayCallScript" runat="server" Text="Display Call Script" />
<asp:LinkButton ID="uxLinkButton_ViewCallScript" runat="server" Text="View Call Script" />
</div>
<asp:PlaceHolder ID="uxPlaceHolder_ShortDescription" runat="server">
<asp:ImageButton ID="uxImageButton_uxTextBox_ShortDescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_ShortDescription');" />
<telerik:RadSpell ID="uxRadSpell_ShortDescription" runat="server" ControlToCheck="uxTextBox_ShortDescription" ButtonType="None" />
<asp:TextBox ID="uxTextBox_ShortDescription" runat="server" />
</asp:PlaceHolder>
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('gwieIssueDescription');" />
<uc:FENVOLIAEditor ID="gwieIssueDescription" runat="server" />
<asp:ImageButton ID="imgSpellResolution" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('gwieIssueResolution');" />
<uc:FENVOLIAEditor ID="gwieIssueResolution" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAdvanced" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Advanced" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<input type="hidden" id="txtDefaultAssigneeDisplay" runat="server" />
<input type="hidden" id="txtAssigneeID" runat="server" />
<input type="hidden" id="txtAssigneeGroupID" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Advanced" runat="server">
<asp:Label ID="lblDefaultAssignee" runat="server" Text="Default Assignee:" />
<asp:Label ID="lblDefaultAssigneeValue" runat="server" />
<asp:LinkButton ID="lbClearAssignee" runat="server" Text="Clear Assignee" />
<asp:Label ID="lblRouteMethod" runat="server" Text="Route Method:" />
<asp:RadioButtonList ID="rbRouteMethod" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rbRouteMethod_SelectedIndexChanged"><asp:ListItem Value="-1" Selected="True">None</asp:ListItem><asp:ListItem Value="1">By Name</asp:ListItem><asp:ListItem Value="2">By Group</asp:ListItem><asp:ListItem Value="3">By Location</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblSelectKey" runat="server" />
<asp:DropDownList ID="ddlSelectKey" runat="server" />
<asp:Label ID="lblDefaultIncidnetStatus" runat="server" Text="Default Incident Status:" />
<cs:IncidentStatusDropDownList ID="ddlDefaultIncidentStatus" runat="server" />
<table><tr id="uxTableRow_DefaultPriority" runat="server"><td>
<asp:Label ID="lblDefaultPriority" runat="server" Text="Default Priority:" />
<asp:DropDownList ID="ddlPriority" runat="server"><asp:ListItem Value="0">Low</asp:ListItem><asp:ListItem Value="1">Medium</asp:ListItem><asp:ListItem Value="2">High</asp:ListItem><asp:ListItem Value="3">Emergency</asp:ListItem></asp:DropDownList>
</td></tr></table>
<table><tr id="uxTableRow_DefaultMapping" runat="server"><td>
<asp:LinkButton ID="uxLinkButton_DefaultMapping" runat="server" OnClick="uxLinkButton_DefaultMapping_Click" Text="Default Mapping" />
<asp:Label ID="uxLabel_DefaultMappingImpact" runat="server" Text="Impact:" />
<asp:Label ID="uxLabel_DefaultMappingImpactName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingUrgency" runat="server" Text="Urgency:" />
<asp:Label ID="uxLabel_DefaultMappingUrgencyName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingPriority" runat="server" Text="Priority:" />
<asp:Label ID="uxLabel_DefaultMappingPriorityName" runat="server" />
</td></tr></table>
<table><tr id="trDaysToFollowup" runat="server"><td>
<asp:Label ID="lblDaysToFollowup" runat="server" Text="Days To Followup:" />
<asp:TextBox ID="txtDaysToFollowup" runat="server" />
</td></tr></table>
<asp:Label ID="uxLabel_AppendText" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_AppendText" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:PlaceHolder ID="phAvailabilityOptions" runat="server">
<table><tr id="trAvailableToEndUsers" runat="server"><td>
<asp:Label ID="lblAvailableToEndUsers" runat="server" Text="Available To End Users:" />
<asp:RadioButtonList ID="rbAvailableToEndUsers" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<asp:Label ID="lblAvailableToSupportReps" runat="server" Text="Available To Support Reps:" />
<asp:RadioButtonList ID="rbAvailableToSupportReps" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</asp:PlaceHolder>
<asp:Label ID="lblSLAType" runat="server" Text="SLA Type:" />
<asp:DropDownList ID="ddlSLAType" runat="server" />
<asp:PlaceHolder ID="phDependency" runat="server" Visible="false">
<asp:Label ID="lblDependency" runat="server" Text="Dependency:" />
<asp:Label ID="lblDependencyValue" runat="server" />
</asp:PlaceHolder>
</asp:PlaceHolder>
<uc:DefaultMappingSelect ID="uxMappingSelect_Default" runat="server" Visible="false" OnSelectedMappingChanged="uxMappingSelect_Default_SelectedMappingChanged" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAttachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="uxUpdatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Delete" runat="server" Visible="false" OnClick="uxButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<asp:Button ID="uxButton_DeleteNodeAndChildren" runat="server" OnClick="uxButton_DeleteNodeAndChildren_Click" Text="Delete Node And Children" />
<asp:Button ID="uxButton_DeleteSingleNode" runat="server" OnClick="uxButton_DeleteSingleNode_Click" Text="Delete Single Node" />
<asp:Button ID="uxButton_CancelDelete" runat="server" Text="Cancel Delete" />
</asp:Panel>
<asp:Panel ID="uxPanel_MappingButtons" runat="server" Visible="false">
<asp:Button ID="uxButton_MappingCancel" runat="server" OnClick="uxButton_MappingCancel_Click" Text="Cancel" />
</asp:Panel>
<input type="hidden" id="txtID" runat="server" value="0" />
<input type="hidden" id="txtDependencyID" runat="server" />
<input type="hidden" id="txtDependencyDisplay" runat="server" />
<input type="hidden" id="originalSlaId" runat="server" />
<input type="hidden" id="txtCategoryHasCallScript" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShortDescriptionRequired" runat="server" />
</asp:Content>
