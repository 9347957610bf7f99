<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ServiceContractPages.Default" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Src="~/Common/userControls/WorkItemAttachments.ascx" TagPrefix="uc" TagName="WorkItemAttachments" %>
<%@ Register Src="~/Common/userControls/DateInfo.ascx" TagPrefix="uc" TagName="DateInfo" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Default</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbarContainer" runat="server"></div>
<div id="uxToolbar_Save" runat="server" onclick="__doPostBack('uxButton_Save','');">Save...</div>
<div id="uxToolbar_SaveAndClose" runat="server" onclick="__doPostBack('uxButton_SaveAndClose','');">Save and Close Window...</div>
<div id="uxToolbar_Print" runat="server" onclick="WorkItem.doPrint('servicecontract');">Print...</div>
<div id="uxToolbar_NewCorrespondence" runat="server"></div>
<div id="uxToolbar_UseTemplate" runat="server"></div>
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDivAlternateNumber" runat="server">
<asp:Label ID="uxLabelAlternateNumber" runat="server" />
<asp:Label ID="uxLabelAlternateNumberReadOnly" runat="server" />
<asp:TextBox ID="uxTextBoxCustomNumber" runat="server" />
</div>
<asp:Label ID="uxLabel_ServiceContractNumberLabel" runat="server" Text="Service Contract Number:" />
<asp:Label ID="uxLabel_ServiceContractNumber" runat="server" />
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextbox_Name" runat="server" />
<asp:Label ID="uxLabel_ContractID" runat="server" Text="Contract ID:" />
<asp:TextBox ID="uxTextBox_ContractID" runat="server" />
<asp:Label ID="uxLabel_Status" runat="server" Text="Status:" />
<cs:ServiceContractStatusDropDownList ID="uxDropDownList_Status" runat="server" />
<asp:Label ID="uxLabel_Type" runat="server" Text="Type:" />
<asp:DropDownList ID="uxDropDownList_Type" runat="server" onchange="__doPostBack('uxButton_DurationCount','');" />
<uc:DateInfo ID="uxDateInfo" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_RadTabString" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="Hours Of Operation" /><telerik:RadTab Text="Blocked Dates" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Contacts" /><telerik:RadTab Text="Custom" /><telerik:RadTab Text="Attachments" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:Label ID="uxLabel_UsedLabel" runat="server" Text="Used:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_UsedCount" runat="server" />
<asp:Label ID="uxLabel_Used" runat="server" />
<asp:Label ID="uxLabel_DurationCount" runat="server" Text="Duration Count:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_DurationCount" runat="server" />
<asp:Label ID="uxLabel_DurationCountType" runat="server" Text="Duration Count Type:" />
<asp:RadioButtonList ID="uxRadioButtonList_DurationCountType" runat="server" onchange="__doPostBack('uxButton_DurationCount','');"><asp:ListItem Value="0" Text="Hours" /><asp:ListItem Value="1" Text="Work Items" /></asp:RadioButtonList>
<asp:Label ID="uxLabel_DurationEntitySelection" runat="server" Text="Duration Entity Selection:" />
<asp:CheckBoxList ID="uxCheckBoxList_DurationEntitySelection" runat="server"><asp:ListItem Value="2" Text="Incidents" /><asp:ListItem Value="4" Text="Changes" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_DurationStart" runat="server" Text="Duration Start:" />
<telerik:RadDatePicker ID="uxRadDateTimePicker_DurationStart" runat="server" />
<asp:Label ID="uxLabel_DurationEnd" runat="server" Text="Duration End:" />
<telerik:RadDatePicker ID="uxRadDateTimePicker_DurationEnd" runat="server" />
<telerik:RadCalendar ID="uxrc_SharedCalendar" runat="server" />
<asp:Label ID="uxLabel_EnableAutomatedReminder" runat="server" Text="Enable Automated Reminder:" />
<asp:CheckBox ID="uxCheckBox_EnableAutomatedReminder" runat="server" Text="Enable Automated Reminder" />
<asp:Label ID="uxLabel_AutomatedReminderOne" runat="server" Text="Automated Reminder One:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_AutomatedReminderOne" runat="server" />
<asp:Label ID="uxLabel_AutomatedReminderOneSuffix" runat="server" />
<asp:Label ID="uxLabel_AutomatedReminderTwo" runat="server" Text="Automated Reminder Two:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_AutomatedReminderTwo" runat="server" />
<asp:Label ID="uxLabel_Events" runat="server" Text="Events:" />
<asp:DropDownList ID="uxDropDownList_Events" runat="server" />
<asp:Label ID="uxLabel_Blank" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_InitialSave" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_DurationChange" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ContractDecremented" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_StatusChange" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_AutomatedReminder" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Comments" runat="server" Text="Comments:" />
<asp:ImageButton ID="imgSpellComments" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Comments');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Comments" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_CustomersAndCompanies" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Literal ID="uxLiteral_Customers" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddCustomer" runat="server" OnClientClick="addToServiceContract('MultipleCustomerSelect.aspx?PreSelectedIDs=', 'uxHiddenField_CurrentCustomers', 'uxHiddenField_NewCustomers'); return false;" Text="Add Customer" />
<asp:LinkButton ID="uxLinkButton_DeleteCustomer" runat="server" OnClick="uxLinkButton_DeleteCustomers_Click" Text="Delete Customer" />
<fw:FenvoliaGridView ID="uxGridView_Customers" DataSourceID="uxObjectDataSource_Customers" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="DisplayName" HeaderText="Name" SortExpression="DisplayName" />
<asp:BoundField DataField="EmailAddress" HeaderText="E-mail" SortExpression="EmailAddress" />
<asp:BoundField DataField="Phone" HeaderText="Phone" SortExpression="Phone" />
<asp:BoundField DataField="CompanyName" HeaderText="Company" SortExpression="CompanyName" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Customers" TypeName="Fenvolia.cSupport.Web.UI.ServiceContractPages.Default" SelectMethod="uxObjectDataSource_Customers_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Customers_Selecting" />
<asp:Literal ID="uxLiteral_Companies" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddCompany" runat="server" OnClientClick="addToServiceContract('multipleComapnySelect.aspx?PreSelectedIDs=', 'uxHiddenField_CurrentCompanies', 'uxHiddenField_NewCompanies'); return false;" Text="Add Company" />
<asp:LinkButton ID="uxLinkButton_DeleteCompany" runat="server" OnClick="uxLinkButton_DeleteCompanies_Click" Text="Delete Company" />
<fw:FenvoliaGridView ID="uxGridView_Companies" DataSourceID="uxObjectDataSource_Companies" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:BoundField DataField="Phone" HeaderText="Phone" SortExpression="Phone" />
<asp:BoundField DataField="PrimaryContactName" HeaderText="Primary Contact" SortExpression="PrimaryContactName" />
<asp:BoundField DataField="EmailAddress" HeaderText="E-mail" SortExpression="EmailAddress" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Companies" TypeName="Fenvolia.cSupport.Web.UI.ServiceContractPages.Default" SelectMethod="uxObjectDataSource_Companies_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Companies_Selecting" />
<asp:Literal ID="uxLiteral_Assets" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddAsset" runat="server" OnClientClick="addToServiceContract('SelectAsset.aspx?Type=7&amp;AssetIds=', 'uxHiddenField_CurrentAssets', 'uxHiddenField_NewAssets'); return false;" Text="Add Asset" />
<asp:LinkButton ID="uxLinkButton_DeleteAsset" runat="server" OnClick="uxLinkButton_DeleteAssets_Click" Text="Delete Asset" />
<fw:FenvoliaGridView ID="uxGridView_Assets" DataSourceID="uxObjectDataSource_Assets" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:BoundField DataField="TypeDisplayName" HeaderText="Type" SortExpression="TypeDisplayName" />
<asp:BoundField DataField="TagNumber" HeaderText="Tag" SortExpression="TagNumber" />
<asp:BoundField DataField="SerialNumber" HeaderText="Serial" SortExpression="SerialNumber" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Assets" TypeName="Fenvolia.cSupport.Web.UI.ServiceContractPages.Default" SelectMethod="uxObjectDataSource_Assets_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Assets_Selecting" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_HoursOfOperation" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_HoursOfOperation" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_Set24Hours" runat="server" Text="Set 24 Hours" />
<asp:CheckBox ID="uxCheckBox_SundayEnabled" runat="server" Text="Sunday Enabled" />
<telerik:RadTimePicker ID="uxdp_SundayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_SundayEndTime" runat="server" />
<asp:CheckBox ID="uxCheckBox_TuesdayEnabled" runat="server" Text="Tuesday Enabled" />
<telerik:RadTimePicker ID="uxdp_TuesdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_TuesdayEndTime" runat="server" />
<asp:CheckBox ID="uxCheckBox_ThursdayEnabled" runat="server" Text="Thursday Enabled" />
<telerik:RadTimePicker ID="uxdp_ThursdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_ThursdayEndTime" runat="server" />
<asp:CheckBox ID="uxCheckBox_SaturdayEnabled" runat="server" Text="Saturday Enabled" />
<telerik:RadTimePicker ID="uxdp_SaturdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_SaturdayEndTime" runat="server" />
<asp:CheckBox ID="uxCheckBox_MondayEnabled" runat="server" Text="Monday Enabled" />
<telerik:RadTimePicker ID="uxdp_MondayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_MondayEndTime" runat="server" />
<asp:CheckBox ID="uxCheckBox_WednesdayEnabled" runat="server" Text="Wednesday Enabled" />
<telerik:RadTimePicker ID="uxdp_WednesdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_WednesdayEndTime" runat="server" />
<asp:CheckBox ID="uxCheckBox_FridayEnabled" runat="server" Text="Friday Enabled" />
<telerik:RadTimePicker ID="uxdp_FridayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_FridayEndTime" runat="server" />
<telerik:RadTimeView ID="uxrc_SharedHoursOfOperationTimeView" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_BlockedDates" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_BlockedDates" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadCalendar ID="BlockedDatesCalendar" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<asp:UpdatePanel ID="UpdatePanel_History" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<a id="uxExpandHistoryLink" runat="server">Expand History</a>
<asp:Button ID="hiddenHistoryRefreshButton" runat="server" Text="hidden History Refresh Button" style="display:none" />
<div id="idAttachPopup" runat="server"></div>
<ajax:PopupControlExtender ID="historyExtender" runat="server" TargetControlID="form1" />
<asp:CheckBoxList ID="uxHistoryOptionsChkList" runat="server"><asp:ListItem Text="Audit" Selected="True" /><asp:ListItem Text="Correspondence" Selected="True" /></asp:CheckBoxList>
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Contacts" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Contacts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Literal ID="uxLiteral_InternalContactsAdd" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddCustomerInternalContact" runat="server" OnClientClick="addToServiceContract('MultipleCustomerSelect.aspx?ServiceContractContactType=Internal&amp;PreSelectedIDs=', 'uxHiddenField_CurrentCustomerInternalContacts', 'uxHiddenField_NewCustomerInternalContacts'); return false;" Text="Add Customer Internal Contact" />
<asp:LinkButton ID="uxLinkButton_AddCompanyInternalContact" runat="server" OnClientClick="addToServiceContract('multipleComapnySelect.aspx?ServiceContractContactType=Internal&amp;PreSelectedIDs=', 'uxHiddenField_CurrentCompanyInternalContacts', 'uxHiddenField_NewCompanyInternalContacts'); return false;" Text="Add Company Internal Contact" />
<asp:LinkButton ID="uxLinkButton_AddRepInternalContact" runat="server" OnClientClick="addToServiceContract('MultipleSelectCustomerOrRep.aspx?ServiceContractContactType=Internal&amp;PreSelectedRepIDs=', 'uxHiddenField_CurrentRepInternalContacts', 'uxHiddenField_NewRepInternalContacts', 1); return false;" Text="Add Rep Internal Contact" />
<asp:Literal ID="uxLiteral_InternalContactsDelete" runat="server" />
<asp:LinkButton ID="uxLinkButton_DeleteCustomerInternalContact" runat="server" OnClick="uxLinkButton_DeleteInternalContacts_Click" Text="Delete Customer Internal Contact" />
<div id="uxDiv_InternalContacts" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_InternalContacts" DataSourceID="uxObjectDataSource_InternalContacts" runat="server" DataKeyNames="ContactInfo,CompanyIdentifier" RowSelectorDataKeyName="VendorInfo" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" OnRowDataBound="uxGridView_Contacts_RowDataBound">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="ContactDisplayName"><ItemTemplate><asp:Label ID="uxLabel_Name" runat="server" Text='<%# Eval("ContactDisplayName") %>' /><asp:HyperLink ID="uxHyperLink_Name" runat="server" Visible="false" Target="_blank" Text='<%# Eval("ContactDisplayName") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="EmailAddress" HeaderText="E-mail" SortExpression="EmailAddress" />
<asp:TemplateField HeaderText="Company" SortExpression="CompanyName"><ItemTemplate><asp:Label ID="uxLabel_CompanyName" runat="server" Text='<%# Eval("CompanyName") %>' /><asp:HyperLink ID="uxHyperLink_CompanyName" runat="server" Visible="false" Target="_blank" Text='<%# Eval("CompanyName") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_InternalContacts" TypeName="Fenvolia.cSupport.Web.UI.ServiceContractPages.Default" SelectMethod="uxObjectDataSource_InternalContacts_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_InternalContacts_Selecting" />
<asp:Literal ID="uxLiteral_ExternalContactsAdd" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddCustomerExternalContact" runat="server" OnClientClick="addToServiceContract('MultipleCustomerSelect.aspx?ServiceContractContactType=External&amp;PreSelectedIDs=', 'uxHiddenField_CurrentCustomerExternalContacts', 'uxHiddenField_NewCustomerExternalContacts'); return false;" Text="Add Customer External Contact" />
<asp:LinkButton ID="uxLinkButton_AddCompanyExternalContact" runat="server" OnClientClick="addToServiceContract('multipleComapnySelect.aspx?ServiceContractContactType=External&amp;PreSelectedIDs=', 'uxHiddenField_CurrentCompanyExternalContacts', 'uxHiddenField_NewCompanyExternalContacts'); return false;" Text="Add Company External Contact" />
<asp:LinkButton ID="uxLinkButton_AddRepExternalContact" runat="server" OnClientClick="addToServiceContract('MultipleSelectCustomerOrRep.aspx?ServiceContractContactType=External&amp;PreSelectedRepIDs=', 'uxHiddenField_CurrentRepExternalContacts', 'uxHiddenField_NewRepExternalContacts', 1); return false;" Text="Add Rep External Contact" />
<asp:Literal ID="uxLiteral_ExternalContactsDelete" runat="server" />
<asp:LinkButton ID="uxLinkButton_DeleteCustomerExternalContact" runat="server" OnClick="uxLinkButton_DeleteExternalContacts_Click" Text="Delete Customer External Contact" />
<div id="uxDiv_ExternalContacts" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_ExternalContacts" DataSourceID="uxObjectDataSource_ExternalContacts" runat="server" DataKeyNames="ContactInfo,CompanyIdentifier" RowSelectorDataKeyName="VendorInfo" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" OnRowDataBound="uxGridView_Contacts_RowDataBound">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="ContactDisplayName"><ItemTemplate><asp:Label ID="uxLabel_Name" runat="server" Text='<%# Eval("ContactDisplayName") %>' /><asp:HyperLink ID="uxHyperLink_Name" runat="server" Visible="false" Target="_blank" Text='<%# Eval("ContactDisplayName") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="EmailAddress" HeaderText="E-mail" SortExpression="EmailAddress" />
<asp:TemplateField HeaderText="Company" SortExpression="CompanyName"><ItemTemplate><asp:Label ID="uxLabel_CompanyName" runat="server" Text='<%# Eval("CompanyName") %>' /><asp:HyperLink ID="uxHyperLink_CompanyName" runat="server" Visible="false" Target="_blank" Text='<%# Eval("CompanyName") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ExternalContacts" TypeName="Fenvolia.cSupport.Web.UI.ServiceContractPages.Default" SelectMethod="uxObjectDataSource_ExternalContacts_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_ExternalContacts_Selecting" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<asp:UpdatePanel ID="updatePanel_CustomFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomFields ID="customFields" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<asp:UpdatePanel ID="updatePanel_Attachments" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:WorkItemAttachments ID="uxWorkItemAttachments" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_Number" runat="server" />
<asp:HiddenField ID="uxHiddenField_Guid" runat="server" />
<asp:HiddenField ID="uxHiddenField_AuthorId" runat="server" />
<asp:HiddenField ID="uxHiddenField_CurrentCustomers" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCustomers" runat="server" OnValueChanged="uxHiddenField_NewCustomers_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentCompanies" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCompanies" runat="server" OnValueChanged="uxHiddenField_NewCompanies_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentAssets" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssets" runat="server" OnValueChanged="uxHiddenField_NewAssets_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentCustomerInternalContacts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCustomerInternalContacts" runat="server" OnValueChanged="uxHiddenField_NewCustomerInternalContacts_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentCustomerExternalContacts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCustomerExternalContacts" runat="server" OnValueChanged="uxHiddenField_NewCustomerExternalContacts_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentCompanyInternalContacts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCompanyInternalContacts" runat="server" OnValueChanged="uxHiddenField_NewCompanyInternalContacts_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentCompanyExternalContacts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCompanyExternalContacts" runat="server" OnValueChanged="uxHiddenField_NewCompanyExternalContacts_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentRepInternalContacts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewRepInternalContacts" runat="server" OnValueChanged="uxHiddenField_NewRepInternalContacts_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CurrentRepExternalContacts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewRepExternalContacts" runat="server" OnValueChanged="uxHiddenField_NewRepExternalContacts_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_CreatedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_ModifiedById" runat="server" />
<asp:HiddenField ID="uxHiddenField_TemplateId" runat="server" />
<asp:HiddenField ID="uxHiddenField_AssetEnabled" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousStatusId" runat="server" />
<asp:HiddenField ID="uxHiddenField_UsedCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_CanEditUsedCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_RequireCustomNumberOnSave" runat="server" />
<asp:Button ID="uxButton_DurationCount" runat="server" OnClick="uxButton_DurationCount_Click" Text="Duration Count" style="display:none" />
<asp:Button ID="uxButton_Save" runat="server" Text="Save" OnClick="uxButton_Save_Click" style="display:none" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" Text="Save And Close" OnClick="uxButton_SaveAndClose_Click" style="display:none" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
</form>
</body>
</html>
