<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement.ChangeManagement" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Change Management" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/DefaultMappingSelect.ascx" TagPrefix="uc" TagName="DefaultMappingSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomNumberConfig.ascx" TagPrefix="uc" TagName="CustomNumberConfig" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:DefaultMappingSelect ID="uxMappingSelect_DefaultMapping" runat="server" Visible="false" OnSelectedMappingChanged="uxMappingSelect_DefaultMapping_SelectedMappingChanged" />
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Custom Number" PageViewID="uxPageViewCustomNumber" /><telerik:RadTab Text="Change Types" PageViewID="uxPageViewCustomChangeType" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server">
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Basics" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_Basics" runat="server">
<asp:Label ID="uxLabel_CloseIncidents" runat="server" Text="Close related incidents when a change closes:" />
<asp:RadioButtonList ID="uxRadioButtonList_CloseIncidents" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_IncidentStatus" runat="server" Text="Incident status on closure:" />
<asp:DropDownList ID="uxDropDownList_IncidentClosedStatus" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ProblemClosure" runat="server">
<asp:Label ID="uxLabel_CloseProblems" runat="server" Text="Close related problems when a change closes:" />
<asp:RadioButtonList ID="uxRadioButtonList_CloseProblems" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_ProblemStatus" runat="server" Text="Problem status on closure:" />
<asp:DropDownList ID="uxDropDownList_ProblemClosedStatus" runat="server" />
</asp:PlaceHolder>
<asp:Label ID="uxLabelEnableCustomNumber" runat="server" Text="Use a custom change number:" />
<asp:RadioButtonList ID="uxRBLEnableCustomChangeNumber" runat="server" />
<asp:Label ID="uxLabel_UseCustFields" runat="server" Text="Use custom fields:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseCustFields" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_UseCustFields_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_CustomFieldTabName" runat="server" Text="Custom fields tab name:" />
<asp:TextBox ID="uxTextBox_CustomFieldTabName" runat="server" />
<asp:Label ID="uxLabelInheritCustomFields" runat="server" Text="Inherit custom field values in hierarchies:" />
<asp:RadioButtonList ID="uxDropDownListInheritCustomFields" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_IncludeCustWorkHistory" runat="server" Text="Include customer work history:" />
<asp:RadioButtonList ID="uxRadioButtonList_IncludeCustWorkHistory" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_IncludeCustWorkHistory_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_IncludeWorkHistoryNotes" runat="server" Text="Post work history notes:" />
<asp:RadioButtonList ID="uxRadioButtonList_IncludeWorkHistoryNotes" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">Disabled</asp:ListItem><asp:ListItem Value="1">Automatically</asp:ListItem><asp:ListItem Value="2">With Review</asp:ListItem></asp:RadioButtonList>
<asp:PlaceHolder ID="uxPlaceHolder_SlaWinner" runat="server">
<asp:Label ID="uxLabel_CustomerCategorySlaWinner" runat="server" Text="Service level agreement that wins:" />
<asp:RadioButtonList ID="uxRadioButtonList_CustomerCategorySlaWinner" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Customer</asp:ListItem><asp:ListItem Value="0">Category</asp:ListItem></asp:RadioButtonList>
</asp:PlaceHolder>
<asp:Label ID="uxLabel_DefaultAssigneeOption" runat="server" Text="Default assignee:" />
<asp:RadioButtonList ID="uxRadioButtonList_DefaultAssignee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_DefaultAssignee_SelectedIndexChanged"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">Author</asp:ListItem><asp:ListItem Value="2">Support Representative</asp:ListItem></asp:RadioButtonList>
<asp:PlaceHolder ID="uxPlaceHolder_DefaultAssignee" runat="server" Visible="false">
<asp:LinkButton ID="uxLinkButton_DefaultAssignee" runat="server" Text="Default Assignee" />
<asp:Label ID="uxLabel_DefaultAssignee" runat="server" />
</asp:PlaceHolder>
<asp:Label ID="uxLabel_ScheduledImpInterval" runat="server" Text="Scheduled implementation (days):" />
<asp:TextBox ID="uxTextbox_ScheduledImpInterval" runat="server" />
<asp:Label ID="uxLabel_ReviewInterval" runat="server" Text="Review (days):" />
<asp:TextBox ID="uxTextbox_ReviewInterval" runat="server" />
<asp:Label ID="uxLabel_DueInterval" runat="server" Text="Due (days):" />
<asp:TextBox ID="uxTextbox_DueInterval" runat="server" />
<asp:Label ID="uxLabel_DefaultStatus" runat="server" Text="Default status:" />
<asp:DropDownList ID="uxDropDownList_DefaultStatus" runat="server" />
<asp:Label ID="uxLabel_DefaultChangeType" runat="server" Text="Default change type:" />
<asp:DropDownList ID="uxDropDownList_DefaultChangeType" runat="server" />
<asp:LinkButton ID="uxLinkButton_DefaultMapping" runat="server" Text="Default Mapping" OnClick="uxLinkButton_DefaultMapping_Click" />
<asp:Label ID="uxLabel_DefaultMappingImpact" runat="server" Text="Impact:" />
<asp:Label ID="uxLabel_DefaultMappingImpactName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingUrgency" runat="server" Text="Urgency:" />
<asp:Label ID="uxLabel_DefaultMappingUrgencyName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingPriority" runat="server" Text="Priority:" />
<asp:Label ID="uxLabel_DefaultMappingPriorityName" runat="server" />
<div id="uxdiv_DisplayAssetsTab" runat="server">
<asp:Label ID="uxLabel_DisplayAssetsTab" runat="server" Text="Display the assets tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayAssetsTab" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</div>
<div id="uxdiv_DisplayScansTab" runat="server">
<asp:Label ID="uxLabel_DisplayScansTab" runat="server" Text="Display the scans tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayScansTab" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</div>
<div id="uxdiv_DisplayConfigurationItemsTab" runat="server">
<asp:Label ID="uxLabel_DisplayConfigurationItemsTab" runat="server" Text="Display the configuration items tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayConfigurationItemsTab" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</div>
<asp:HiddenField ID="uxHiddenField_DefaultAssignee" runat="server" />
</asp:PlaceHolder>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewCustomNumber" runat="server">
<asp:UpdatePanel ID="uxUpdatePanelCustomNumber" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomNumberConfig ID="uxCustomNumberConfig" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewCustomChangeType" runat="server">
<asp:UpdatePanel ID="UpdatePanel_ChangeTypes" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddChangeType" runat="server" Text="Add Change Type" OnClick="uxLinkButton_AddChangeType_Click" />
<asp:LinkButton ID="uxLinkButton_DeleteChangeType" runat="server" Text="Delete Change Type" OnClick="uxLinkButton_DeleteChangeType_Click" />
<fw:FenvoliaGridView ID="uxGridView_ChangeTypes" DataSourceID="uxObjectDataSource_ChangeTypes" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server" OnDataBound="uxGridView_ChangeTypes_DataBound" OnRowUpdating="uxGridView_ChangeTypes_RowUpdating">
<Columns>
<asp:BoundField DataField="Position" HeaderText="Position" />
<asp:BoundField DataField="Label" HeaderText="Label" />
<asp:BoundField DataField="EudLabel" HeaderText="End User Desktop Label" />
<asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("Type") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_ChangeTypeType" runat="server" SelectedValue='<%# Bind("Type") %>'><asp:ListItem>Standard</asp:ListItem><asp:ListItem>Normal</asp:ListItem><asp:ListItem>Emergency</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ChangeTypes" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement.ChangeManagement" SelectMethod="uxObjectDataSource_ChangeTypes_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_ChangeTypes_Update" runat="server" OnSelected="uxObjectDataSource_ChangeTypes_Selected" OnSelecting="uxObjectDataSource_ChangeTypes_Selecting" />
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" Text="Save" OnClick="uxButton_Save_Click" />
</asp:Panel>
<asp:Panel ID="uxPanel_MappingsButtons" runat="server" Visible="false">
<asp:Button ID="uxButton_MappingCancel" runat="server" Text="Cancel" OnClick="uxButton_MappingCancel_Click" />
</asp:Panel>
</asp:Content>
