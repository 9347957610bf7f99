<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement.EditWorkflowItem" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Edit Workflow Item" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:HiddenField ID="uxHiddenField_DefaultAssignee" runat="server" />
<asp:HiddenField ID="uxHiddenField_DefaultGroupId" runat="server" />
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
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:ImageButton ID="uxImageButton_NameSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Name');" />
<telerik:RadSpell ID="uxRadSpell_Name" runat="server" ControlToCheck="uxTextBox_Name" ButtonType="None" />
<div id="uxDiv_Category" runat="server">
<uc:CategorySelect ID="uxCategorySelect" runat="server" OnCategorySelectionChanged="CategorySelection_ValueChanged" />
</div>
<div id="uxDiv_CallScriptOption" runat="server">
<asp:CheckBox ID="uxCheckBox_DisplayCallScript" runat="server" Text="Display Call Script" />
<asp:LinkButton ID="uxLinkButton_ViewCallScript" runat="server" Text="View Call Script" />
</div>
<asp:Label ID="uxLabel_Reason" runat="server" Text="Reason:" />
<asp:TextBox ID="uxTextBox_Reason" runat="server" />
<asp:ImageButton ID="uxImageButton_ReasonSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Reason');" />
<telerik:RadSpell ID="uxRadSpell_Reason" runat="server" ControlToCheck="uxTextBox_Reason" ButtonType="None" />
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Description');" />
<uc:FENVOLIAEditor ID="uxEditor_Description" runat="server" />
<asp:ImageButton ID="imgSpellDescription1" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Results');" />
<uc:FENVOLIAEditor ID="uxEditor_Results" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAdvanced" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Advanced" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_AdvancedOptions" runat="server">
<div id="uxDiv_DependsOn" runat="server">
<asp:LinkButton ID="uxLinkButton_DependsOn" runat="server" Text="Depends On" />
<telerik:RadTreeView ID="uxTreeView_DependsOn" runat="server" />
<asp:Label ID="uxLabel_DependsOn" runat="server" />
<asp:HiddenField ID="uxHiddenField_DependsOnGuid" runat="server" />
</div>
<div id="uxDiv_Assignee" runat="server">
<asp:Label ID="uxLabel_DefaultAssignee" runat="server" Text="Default Assignee:" />
<asp:RadioButtonList ID="uxRadioButtonList_DefaultAssignee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_DefaultAssignee_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Unassigned</asp:ListItem><asp:ListItem Value="1">Author</asp:ListItem><asp:ListItem Value="2">Other</asp:ListItem></asp:RadioButtonList>
<asp:PlaceHolder ID="uxPlaceHolder_SelectAssignee" runat="server" Visible="false">
<asp:LinkButton ID="uxLinkButton_SelectAssignee" runat="server" Text="Select Assignee" />
<asp:Label ID="uxLabel_SelectAssignee" runat="server" />
</asp:PlaceHolder>
</div>
<asp:Label ID="uxLabel_RouteMethod" runat="server" Text="Route Method:" />
<asp:RadioButtonList ID="rbRouteMethod" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rbRouteMethod_SelectedIndexChanged"><asp:ListItem Value="-1" Selected="True">Default</asp:ListItem><asp:ListItem Value="1">By Name</asp:ListItem><asp:ListItem Value="2">By Group</asp:ListItem><asp:ListItem Value="3">By Location</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblSelectKey" runat="server" />
<asp:DropDownList ID="ddlSelectKey" runat="server" />
<asp:Label ID="uxLabel_DefaultStatus" runat="server" Text="Default Status:" />
<cs:ChangeStatusDropDownList ID="uxStatusList_DefaultStatus" runat="server" />
<asp:Label ID="uxLabel_DefaultType" runat="server" Text="Default Type:" />
<cs:CustomChangeTypeDropDownList ID="uxChangeList_DefaultChangeType" runat="server" />
<asp:LinkButton ID="uxLinkButton_DefaultMapping" runat="server" OnClick="uxLinkButton_DefaultMapping_Click" Text="Default Mapping" />
<asp:Label ID="uxLabel_DefaultMappingImpact" runat="server" Text="Impact:" />
<asp:Label ID="uxLabel_DefaultMappingImpactName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingUrgency" runat="server" Text="Urgency:" />
<asp:Label ID="uxLabel_DefaultMappingUrgencyName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingPriority" runat="server" Text="Priority:" />
<asp:Label ID="uxLabel_DefaultMappingPriorityName" runat="server" />
<asp:HiddenField ID="uxHiddenField_DefaultMapping" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Availability" runat="server">
<asp:Label ID="uxLabel_AvailableToEndUsers" runat="server" Text="Available To End Users:" />
<asp:RadioButtonList ID="uxRadioButtonList_AvailableToEndUsers" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_AvailableToReps" runat="server" Text="Available To Reps:" />
<asp:RadioButtonList ID="uxRadioButtonList_AvailableToReps" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</asp:PlaceHolder>
<asp:Label ID="uxLabel_AppendText" runat="server" Text="Append Text:" />
<asp:RadioButtonList ID="uxRadioButtonList_AppendText" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_CustomSLA" runat="server" Text="Custom SLA:" />
<asp:DropDownList ID="uxDropDownList_CustomSLA" runat="server" />
<asp:Label ID="uxLabel_DueDate" runat="server" Text="Due Date (days):" />
<asp:TextBox ID="uxTextBox_DueDate" runat="server" />
<asp:Label ID="uxLabel_ScheduleDate" runat="server" Text="Schedule Date (days):" />
<asp:TextBox ID="uxTextBox_ScheduleDate" runat="server" />
<asp:Label ID="uxLabel_ReviewDate" runat="server" Text="Review Date (days):" />
<asp:TextBox ID="uxTextBox_ReviewDate" runat="server" />
</asp:PlaceHolder>
<div id="uxDiv_GridViewWrapper" runat="server" visible="false">
<fw:FenvoliaGridView ID="uxGridView_Mappings" DataSourceID="uxObjectDataSource_Mappings" runat="server" Visible="false" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Impact" SortExpression="Impact.Name"><ItemTemplate><asp:LinkButton ID="uxLinkButton_SelectMapping" runat="server" Text='<%# Eval("Impact.Name") %>' CommandArgument='<%# Eval("Identifier") %>' OnCommand="uxGridView_Mapping_Command" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Urgency" SortExpression="Urgency.Name"><ItemTemplate><%# Eval("Urgency.Name") %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="PriorityLabel" HeaderText="Priority" SortExpression="Priority" />
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:ObjectDataSource ID="uxObjectDataSource_Mappings" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement.EditWorkflowItem" SelectMethod="uxObjectDataSource_Mappings_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Mappings_Selecting" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAttachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Delete" runat="server" Visible="false" OnClick="uxButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<asp:Button ID="uxButton_DeleteNodeAndChildren" runat="server" OnClick="uxButton_DeleteNodeAndChildren_Click" Text="Delete Node And Children" />
<asp:Button ID="uxButton_DeleteSingleNode" runat="server" OnClick="uxButton_DeleteSingleNode_Click" Text="Delete Single Node" />
<asp:Button ID="uxButton_CancelDelete" runat="server" Text="Cancel Delete" />
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_HasChildren" runat="server" />
<asp:Panel ID="uxPanel_MappingsButtons" runat="server" Visible="false">
<asp:Button ID="uxButton_MappingCancel" runat="server" OnClick="uxButton_MappingCancel_Click" Text="Cancel" />
</asp:Panel>
</asp:Content>
