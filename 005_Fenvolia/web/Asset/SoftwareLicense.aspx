<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.SoftwareLicensePage" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Software License Page</title>

</head>
<body>
<form id="uxForm_SoftwareLicense" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<div id="uxToolbar_Save" runat="server" visible="false" onclick="handleSubmit('false');">Save</div>
<div id="uxToolbar_SaveAndClose" runat="server" visible="false" onclick="handleSubmit('true');">Save and Close Window</div>
<div id="uxToolbar_Print" runat="server" visible="false" onclick="doPrint();">Print...</div>
<div id="uxToolbar_NewLicense" runat="server" visible="false" onclick="openNewSoftwareLicense();">Software License Profile</div>
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<asp:ValidationSummary ID="uxValidationSummary" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:HiddenField ID="uxHiddenField_SoftwareLicenseIdentifier" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" style="display:none" />
<asp:HiddenField ID="uxHiddenField_SaveAndClose" runat="server" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" style="display:none" />
<ajax:ConfirmButtonExtender ID="uxConfirmButtonExtender_Delete" runat="server" TargetControlID="uxButton_Delete" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbar_Help" runat="server"></div>
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate>
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:RequiredFieldValidator ID="uxRequiredFieldValidator_Name" runat="server" ControlToValidate="uxTextBox_Name" Display="Dynamic" ErrorMessage="*" />
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<asp:ImageButton ID="uxImageButton_DescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Description');" />
<telerik:RadSpell ID="uxRadSpell_Description" runat="server" ControlToCheck="uxTextBox_Description" ButtonType="None" />
<asp:TextBox ID="uxTextBox_Description" runat="server" />
<asp:Label ID="uxLabel_Condition" runat="server" Text="Condition:" />
<asp:DropDownList ID="uxDropDownList_Condition" runat="server"><asp:ListItem Value="0" Text="Contains" /><asp:ListItem Value="2" Text="Is" /><asp:ListItem Value="4" Text="Starts With" /><asp:ListItem Value="5" Text="Ends With" /></asp:DropDownList>
<asp:Label ID="uxLabel_Quantity" runat="server" Text="Quantity:" />
<asp:TextBox ID="uxTextBox_Quantity" runat="server" />
<ajax:FilteredTextBoxExtender ID="uxFilteredTextBoxExtender_Quantity" runat="server" TargetControlID="uxTextBox_Quantity" FilterType="Numbers" />
<asp:RequiredFieldValidator ID="uxRequiredFieldValidator_Quantity" runat="server" ControlToValidate="uxTextBox_Quantity" Display="Dynamic" ErrorMessage="*" />
<div id="uxDiv_ActualQuantity" runat="server" visible="false">
<asp:Label ID="uxLabel_ActualQuantity" runat="server" Text="Actual Quantity:" />
<asp:Literal ID="uxLiteral_ActualQuantity" runat="server" />
<asp:Literal ID="uxLiteral_LastEvalDate" runat="server" />
</div>
</ContentTemplate></asp:UpdatePanel>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Software Titles" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Notification" /><telerik:RadTab Text="Comments" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageView_SoftwareTitles" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_SoftwareTitles" runat="server"><ContentTemplate>
<asp:PlaceHolder ID="uxPlaceHodlder_SoftwareTitles" runat="server">
<asp:Panel ID="uxPanel_SoftwareTitleButtons" runat="server">
<asp:LinkButton ID="uxLinkButton_ShowSoftwareTitles" runat="server" OnClick="uxLinkButton_ShowSoftwareTitles_Click" Text="Show Software Titles" />
<asp:LinkButton ID="uxLinkButton_RemoveSoftwareTitles" runat="server" OnClick="uxLinkButton_RemoveSoftwareTitles_Click" Text="Remove Software Titles" />
</asp:Panel>
<fw:FenvoliaGridView ID="uxGridView_SoftwareTitles" DataSourceID="uxObjectDataSource_SoftwareTitles" runat="server" OnSelectedIndexChanged="uxGridView_SoftwareTitles_SelectedIndexChanged" OnRowCreated="uxGridView_SoftwareTitles_RowCreated" DataKeyNames="DataKey" RowSelectorDataKeyName="DataKey" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Title" SortExpression="Title"><ItemTemplate><asp:Label ID="uxLabel_TitleItemTemplate" runat="server" Text='<%# Eval("Title") %>' /><asp:LinkButton ID="uxLinkButton_TitleItemTemplate_SelectCommand" runat="server" CommandName="Select" Text='<%# Eval("Title") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Publisher" HeaderText="Publisher" SortExpression="Publisher" />
<asp:BoundField DataField="Version" HeaderText="Version" SortExpression="Version" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_SoftwareTitles" TypeName="Fenvolia.cSupport.Web.UI.AssetPages.SoftwareLicensePage" SelectMethod="SelectSoftwareTitles" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_SoftwareTitles_Selecting" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_AddSoftwareTitles" runat="server" Visible="false">
<asp:RadioButtonList ID="uxRadioButtonList_AddTitleSelectionType" runat="server" OnSelectedIndexChanged="uxRadioButtonList_AddTitleSelectionType_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0" Text="Inventory Scans" Selected="True" /><asp:ListItem Value="1" Text="New Title" /></asp:RadioButtonList>
<asp:Panel ID="uxPanel_EditSoftwareTitle" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_InventoryScanSoftwareTitles" runat="server">
<asp:Panel ID="uxPanel_SoftwareTitleSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_SoftwareTitleSearchColumn" runat="server"><asp:ListItem Value="title" Text="Title" /><asp:ListItem Value="publisher" Text="Publisher" /><asp:ListItem Value="version" Text="Version" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_SoftwareTitleSearchType" runat="server"><asp:ListItem Value="0" Text="Contains" /><asp:ListItem Value="2" Text="Is" /><asp:ListItem Value="4" Text="Starts With" /><asp:ListItem Value="5" Text="Ends With" /></asp:DropDownList>
<asp:TextBox ID="uxTextBox_SoftwareTitleSearch" runat="server" />
<asp:Button ID="uxButton_SoftwareTitleSearch" runat="server" OnClick="uxButton_SoftwareTitleSearch_Click" Text="Search" />
<asp:Button ID="uxButton_SoftwareTitleShowAll" runat="server" OnClick="uxButton_SoftwareTitleShowAll_Click" Text="Show All" />
</asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_ScanedSoftwareTitles" DataSourceID="uxObjectDataSource_ScanedSoftwareTitle" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:BoundField DataField="Publisher" HeaderText="Publisher" SortExpression="Publisher" />
<asp:BoundField DataField="Version" HeaderText="Version" SortExpression="Version" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ScanedSoftwareTitle" TypeName="Fenvolia.cSupport.Web.UI.AssetPages.SoftwareLicensePage" SelectMethod="SelectScanedSoftwareTitles" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_ScanedSoftwareTitle_Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_SoftwareTitleSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownList_SoftwareTitleSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_SoftwareTitleSearch" PropertyName="Text" />
</SelectParameters>
</asp:ObjectDataSource>
</div>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_NewSoftwareTitle" runat="server" Visible="false">
<asp:Label ID="uxLabel_SoftwareTitle" runat="server" Text="Software Title:" />
<asp:TextBox ID="uxTextBox_SoftwareTitle" runat="server" />
<asp:RequiredFieldValidator ID="uxRequiredFieldValidator_SoftwareTitle" runat="server" ControlToValidate="uxTextBox_SoftwareTitle" ValidationGroup="SoftwareTitle" Display="Dynamic" ErrorMessage="*" />
<asp:Label ID="uxLabel_SoftwarePublisher" runat="server" Text="Software Publisher:" />
<asp:TextBox ID="uxTextBox_SoftwarePublisher" runat="server" />
<asp:Label ID="uxLabel_SoftwareVersion" runat="server" Text="Software Version:" />
<asp:TextBox ID="uxTextBox_SoftwareVersion" runat="server" />
</asp:PlaceHolder>
<asp:Panel ID="uxPanel_AddSoftwareTitlesButtons" runat="server">
<asp:Button ID="uxButton_AddSoftwareTitle" runat="server" ValidationGroup="SoftwareTitle" OnClick="uxButton_AddSoftwareTitle_Click" Text="Add Software Title" />
<asp:Button ID="uxButton_UpdateSoftwareTitle" runat="server" ValidationGroup="SoftwareTitle" OnClick="uxButton_UpdateSoftwareTitle_Click" Text="Update Software Title" />
<asp:Button ID="uxButton_CancelAddSoftwareTitle" runat="server" CausesValidation="false" OnClick="uxButton_CancelAddSoftwareTitle_Click" Text="Cancel Add Software Title" />
</asp:Panel>
</asp:PlaceHolder>
</ContentTemplate></asp:UpdatePanel>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ProfileNotification" runat="server">
<asp:UpdatePanel ID="sdf" runat="server"><ContentTemplate>
<asp:Label ID="uxLabel_NotificationEnabled" runat="server" Text="Notification Enabled:" />
<asp:RadioButtonList ID="uxRadioButtonList_NotificationEnabled" runat="server" OnSelectedIndexChanged="uxRadioButtonList_NotificationEnabled_SelectedIndexChanged" AutoPostBack="true"><asp:ListItem Value="0" Text="Yes" /><asp:ListItem Value="1" Text="No" Selected="True" /></asp:RadioButtonList>
<asp:LinkButton ID="uxLinkButton_NotificationTo" runat="server" Text="Notification To" />
<asp:TextBox ID="uxTextBox_NotificationTo" runat="server" />
<asp:RequiredFieldValidator ID="uxRequiredFieldValidator_NofificationTo" runat="server" Enabled="false" ControlToValidate="uxTextBox_NotificationTo" Display="Dynamic" ErrorMessage="*" />
<asp:LinkButton ID="uxLinkButton_NotificationCc" runat="server" Text="Notification Cc" />
<asp:TextBox ID="uxTextBox_NotificationCc" runat="server" />
<asp:LinkButton ID="uxLinkButton_NotificationBcc" runat="server" Text="Notification Bcc" />
<asp:TextBox ID="uxTextBox_NotificationBcc" runat="server" />
<asp:Label ID="uxLabel_NotificationPriority" runat="server" Text="Notification Priority:" />
<asp:RadioButtonList ID="uxRadioButtonList_NotificationPriority" runat="server"><asp:ListItem Value="1" Text="Low" /><asp:ListItem Value="2" Text="Normal" Selected="True" /><asp:ListItem Value="3" Text="High" /></asp:RadioButtonList>
<asp:Label ID="uxLabel_NotificationSubject" runat="server" Text="Notification Subject:" />
<asp:TextBox ID="uxTextBox_NotificationSubject" runat="server" />
<asp:ImageButton ID="uxImageButton_NotifSubjectSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_NotifSubject');" />
<telerik:RadSpell ID="uxRadSpell_NotifSubject" runat="server" ControlToCheck="uxTextBox_NotificationSubject" ButtonType="None" />
<asp:RequiredFieldValidator ID="uxRequiredFieldValidator_NotificationSubject" runat="server" Enabled="false" ControlToValidate="uxTextBox_NotificationSubject" Display="Dynamic" ErrorMessage="*" />
<asp:Label ID="uxLabel_NotificationBody" runat="server" Text="Notification Body:" />
<asp:ImageButton ID="uxImageButton_NotifBodySpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_NotifBody');" />
<telerik:RadSpell ID="uxRadSpell_NotifBody" runat="server" ControlToCheck="uxTextBox_NotificationBody" ButtonType="None" />
<asp:TextBox ID="uxTextBox_NotificationBody" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Comments" runat="server">
<asp:TextBox ID="uxTextBox_Comments" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<telerik:RadCodeBlock ID="uxRadCodeBlock_JavascriptVariables" runat="server" />
</form>
</body>
</html>
