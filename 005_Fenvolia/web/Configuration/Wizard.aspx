<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Wizard Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Wizard ID="uxWizardControl" runat="server" DisplayCancelButton="true" FinishCompleteButtonText="Finish" OnNextButtonClick="WizardControl_NextButtonClick" OnPreviousButtonClick="WizardControl_PreviousButtonClick" OnFinishButtonClick="WizardControl_FinishButtonClick" OnCancelButtonClick="WizardControl_CancelButtonClick" OnActiveStepChanged="WizardControl_ActiveStepChanged">
<HeaderTemplate><asp:Label ID="uxLabelHeader" runat="server" /></HeaderTemplate>
<SideBarTemplate>
<asp:DataList ID="SideBarList" runat="server" OnItemDataBound="SideBarList_OnItemDataBound">
<ItemTemplate><asp:Image ID="CompletedImage" runat="server" AlternateText="Completed" /><asp:Image ID="NotCompletedImage" runat="server" AlternateText="Not completed" Visible="false" /><asp:LinkButton ID="SideBarButton" runat="server" /><asp:Label ID="SideBarButtonDisabled" runat="server" Visible="false" /></ItemTemplate>
</asp:DataList>
</SideBarTemplate>
<WizardSteps>
<asp:WizardStep ID="uxWizardStep_Welcome" runat="server" Title="Welcome" OnActivate="WizardStep_Welcome_Activate" OnDeactivate="WizardStep_Welcome_Deactivate">
<p>This wizard walks you through the settings c.Support needs before its first use. See the <a id="uxLink_UserGuide_WelcomeStep" runat="server" href="../Help/iSupportUserGuide.pdf">User Guide</a> and the <a id="uxLink_AdminGuide_WelcomeStep" runat="server" href="../Help/iSupportAdminGuide.pdf">Administrator Guide</a>.</p>
<asp:PlaceHolder ID="uxPlaceHolder_FullLicenseFeatures" runat="server"><p>You will also set up service level agreements, categories and the end-user desktop.</p></asp:PlaceHolder>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_GlobalConfigurationOptions" runat="server" Title="Global Configuration Options">
<asp:Panel ID="uxPanelGlobalConfigurationOptionsFeedback" runat="server" Visible="false"><asp:Label ID="uxLabelGlobalConfigurationOptionsFeedback" runat="server" /></asp:Panel>
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderGlobalConfigurationOptionsFeedback" runat="server" TargetControlID="uxPanelGlobalConfigurationOptionsFeedback" />
<table>
<tr><td><asp:Label ID="uxLabelApplicationUrl" runat="server" Text="Application URL" AssociatedControlID="uxTextBoxApplicationUrl" /></td><td><asp:TextBox ID="uxTextBoxApplicationUrl" runat="server" Columns="60" /></td></tr>
<tr><td><asp:Label ID="uxLabelEmailNotificationAddress" runat="server" Text="Email Notification Reply-to Address" AssociatedControlID="uxTextBoxEmailNotificationAddress" /></td><td><asp:TextBox ID="uxTextBoxEmailNotificationAddress" runat="server" Columns="60" /></td></tr>
<tr><td><asp:Label ID="uxLabelUseLocalSMTPServer" runat="server" Text="Use the local SMTP server" /></td><td><asp:RadioButtonList ID="uxRadioButtonListUseLocalSMTPServer" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="RadioButtonListUseLocalSMTPServer_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList></td></tr>
</table>
<asp:Panel ID="uxPanelOutboundSMTPServer" runat="server" Enabled="false"><asp:Label ID="uxLabelOutboundSMTPServer" runat="server" Text="Outbound Mail (SMTP) Server" AssociatedControlID="uxTextBoxOutboundSMTPServer" /> <asp:TextBox ID="uxTextBoxOutboundSMTPServer" runat="server" Columns="40" /></asp:Panel>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_Groups" runat="server" Title="Groups">
<asp:Panel ID="uxPanelGroupFeedback" runat="server" Visible="false"><asp:Label ID="uxLabelGroupFeedback" runat="server" /></asp:Panel>
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderGroupFeedback" runat="server" TargetControlID="uxPanelGroupFeedback" />
<asp:Panel ID="uxPanelGroups" runat="server">
<asp:LinkButton ID="uxLinkButtonCreateGroup" runat="server" Text="Create Group" CommandArgument="uxDetailsViewGroup" OnClick="LinkButtonCreate_Click" />
<fw:FenvoliaGridView ID="uxGridViewGroups" runat="server" DataSourceID="uxObjectDataSourceGroups" DataKeyNames="Identifier" AutoGenerateColumns="false" OnSelectedIndexChanged="GridViewGroups_SelectedIndexChanged" OnRowDataBound="GridViewGroups_RowDataBound">
<Columns>
<asp:ButtonField CommandName="Select" DataTextField="Name" HeaderText="Name" />
<asp:BoundField DataField="Description" HeaderText="Description" />
<asp:BoundField DataField="SupportRepMemberCount" HeaderText="Members" />
</Columns>
</fw:FenvoliaGridView>
</asp:Panel>
<asp:Panel ID="uxPanelGroupDetail" runat="server" Visible="false">
<asp:DetailsView ID="uxDetailsViewGroup" runat="server" DataSourceID="uxObjectDataSourceGroupDetail" DataKeyNames="Identifier" AutoGenerateRows="false" AutoGenerateEditButton="true" AutoGenerateDeleteButton="true" AutoGenerateInsertButton="true" OnItemCreated="DetailsViewGroup_ItemCreated" OnItemInserting="DetailsViewGroup_ItemInserting" OnItemInserted="DetailsViewGroup_ItemInserted" OnItemUpdating="DetailsViewGroup_ItemUpdating" OnItemUpdated="DetailsViewGroup_ItemUpdated" OnItemDeleted="DetailsViewGroup_ItemDeleted" OnModeChanged="DetailsViewGroup_ModeChanged" OnDataBound="DetailsView_DataBound">
<Fields>
<asp:BoundField DataField="Name" HeaderText="Name" />
<asp:TemplateField HeaderText="Description">
<ItemTemplate><asp:Label ID="uxLabelGroupDescription" runat="server" Text='<%# Eval("Description") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="uxTextBoxGroupDescriptionEdit" runat="server" TextMode="MultiLine" Text='<%# Bind("Description") %>' /></EditItemTemplate>
<InsertItemTemplate><asp:TextBox ID="uxTextBoxGroupDescriptionInsert" runat="server" TextMode="MultiLine" Text='<%# Bind("Description") %>' /></InsertItemTemplate>
</asp:TemplateField>
</Fields>
</asp:DetailsView>
</asp:Panel>
<asp:ObjectDataSource ID="uxObjectDataSourceGroups" runat="server" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadRepGroups"><SelectParameters><asp:Parameter Name="sortExpression" DefaultValue="Name" /></SelectParameters></asp:ObjectDataSource>
<asp:ObjectDataSource ID="uxObjectDataSourceGroupDetail" runat="server" TypeName="Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage" SelectMethod="SelectGroup" InsertMethod="InsertGroup" UpdateMethod="UpdateGroup" DeleteMethod="DeleteGroup">
<SelectParameters><asp:ControlParameter Name="identifier" ControlID="uxGridViewGroups" PropertyName="SelectedValue" Type="Int32" DefaultValue="0" /></SelectParameters>
<DeleteParameters><asp:Parameter Name="identifier" Type="Int32" /></DeleteParameters>
<UpdateParameters><asp:Parameter Name="identifier" Type="Int32" /></UpdateParameters>
</asp:ObjectDataSource>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_SupportRepresentatives" runat="server" Title="Support Representatives">
<asp:Panel ID="uxPanelSupportRepresentativeFeedback" runat="server" Visible="false"><asp:Label ID="uxLabelSupportRepresentativeFeedback" runat="server" /></asp:Panel>
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderSupportRepresentativeFeedBack" runat="server" TargetControlID="uxPanelSupportRepresentativeFeedback" />
<asp:Panel ID="uxPanelSupportRepresentatives" runat="server">
<asp:LinkButton ID="uxLinkButtonCreateSupportRepresentative" runat="server" Text="Create Support Representative" CommandArgument="uxDetailsViewSupportRepresentative" OnClick="LinkButtonCreate_Click" />
<fw:FenvoliaGridView ID="uxGridViewSupportRepresentatives" runat="server" DataSourceID="uxObjectDataSourceSupportRepresentatives" DataKeyNames="Identifier" AutoGenerateColumns="false" OnSelectedIndexChanged="GridViewSupportRepresentatives_SelectedIndexChanged">
<Columns>
<asp:ButtonField CommandName="Select" DataTextField="DisplayName" HeaderText="Name" />
<asp:BoundField DataField="Login" HeaderText="Login" />
<asp:BoundField DataField="EmailAddress" HeaderText="Email Address" />
</Columns>
</fw:FenvoliaGridView>
</asp:Panel>
<asp:Panel ID="uxPanelSupportRepresentativeDetail" runat="server" Visible="false">
<asp:DetailsView ID="uxDetailsViewSupportRepresentative" runat="server" DataSourceID="uxObjectDataSourceSupportRepresentativeDetail" DataKeyNames="Identifier" AutoGenerateRows="false" AutoGenerateEditButton="true" AutoGenerateDeleteButton="true" AutoGenerateInsertButton="true" OnItemInserting="DetailsViewSupportRepresentative_ItemInserting" OnItemInserted="DetailsViewSupportRepresentative_ItemInserted" OnItemUpdating="DetailsViewSupportRepresentative_ItemUpdating" OnItemUpdated="DetailsViewSupportRepresentative_ItemUpdated" OnItemDeleted="DetailsViewSupportRepresentative_ItemDeleted" OnModeChanged="DetailsViewSupportRepresentative_ModeChanged" OnPreRender="DetailsViewSupportRepresentative_PreRender" OnDataBound="DetailsView_DataBound">
<Fields>
<asp:BoundField DataField="FirstName" HeaderText="First Name" />
<asp:BoundField DataField="LastName" HeaderText="Last Name" />
<asp:BoundField DataField="EmailAddress" HeaderText="Email Address" />
<asp:BoundField DataField="Login" HeaderText="Login" />
<asp:TemplateField HeaderText="Password" Visible="false">
<EditItemTemplate><asp:TextBox ID="uxTextBoxPasswordEdit" runat="server" TextMode="Password" /> <asp:TextBox ID="uxTextBoxPasswordEditCheck" runat="server" TextMode="Password" /></EditItemTemplate>
<InsertItemTemplate><asp:TextBox ID="uxTextBoxPasswordInsert" runat="server" TextMode="Password" /> <asp:TextBox ID="uxTextBoxPasswordInsertCheck" runat="server" TextMode="Password" /></InsertItemTemplate>
</asp:TemplateField>
<asp:TemplateField HeaderText="Default Group">
<ItemTemplate><asp:Label ID="uxLabelDefaultGroup" runat="server" Text='<%# Eval("DefaultGroup.Name") %>' /></ItemTemplate>
<EditItemTemplate><asp:DropDownList ID="uxDropDownListEditDefaultGroup" runat="server" DataSourceID="uxObjectDataSourceSupportRepresentativeGroups" DataTextField="Name" DataValueField="Identifier" SelectedValue='<%# Eval("DefaultGroup.Identifier") %>' /><asp:TextBox ID="uxTextBoxEditDefaultGroupOriginalValue" runat="server" Visible="false" Text='<%# Eval("DefaultGroup.Identifier") %>' /></EditItemTemplate>
<InsertItemTemplate><asp:DropDownList ID="uxDropDownListInsertDefaultGroup" runat="server" DataSourceID="uxObjectDataSourceSupportRepresentativeGroups" DataTextField="Name" DataValueField="Identifier" /></InsertItemTemplate>
</asp:TemplateField>
</Fields>
</asp:DetailsView>
</asp:Panel>
<asp:ObjectDataSource ID="uxObjectDataSourceSupportRepresentatives" runat="server" TypeName="Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage" SelectMethod="SelectSupportRepresentatives" />
<asp:ObjectDataSource ID="uxObjectDataSourceSupportRepresentativeDetail" runat="server" TypeName="Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage" SelectMethod="SelectSupportRepresentative" InsertMethod="InsertSupportRepresentative" UpdateMethod="UpdateSupportRepresentative" DeleteMethod="DeleteSupportRepresentative">
<SelectParameters><asp:ControlParameter Name="identifier" ControlID="uxGridViewSupportRepresentatives" PropertyName="SelectedValue" Type="Int32" DefaultValue="0" /></SelectParameters>
<DeleteParameters><asp:Parameter Name="identifier" Type="Int32" /></DeleteParameters>
<UpdateParameters><asp:Parameter Name="identifier" Type="Int32" /></UpdateParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="uxObjectDataSourceSupportRepresentativeGroups" runat="server" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadRepGroups"><SelectParameters><asp:Parameter Name="sortExpression" DefaultValue="Name" /></SelectParameters></asp:ObjectDataSource>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_ServiceLevelAgreements" runat="server" Title="Service Level Agreements" OnActivate="WizardStep_ServiceLevelAgreements_Activate">
<asp:Panel ID="uxPanelSLAFeedback" runat="server" Visible="false"><asp:Label ID="uxLabelSLAFeedback" runat="server" /></asp:Panel>
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderSLAFeedback" runat="server" TargetControlID="uxPanelSLAFeedback" />
<asp:Panel ID="uxPanelSLADefaultSettings" runat="server">
<asp:Label ID="uxLabelSLAName" runat="server" Text="Name" AssociatedControlID="uxTextBoxSLAName" /> <asp:TextBox ID="uxTextBoxSLAName" runat="server" Text="Default" />
<asp:Panel ID="uxPanelNotificationOptions" runat="server"><asp:Label ID="uxLabelNotificationOptions" runat="server" Text="Send notifications to" />
<asp:RadioButtonList ID="uxRadioButtonListNotificationOptions" runat="server"><asp:ListItem Value="None">No one</asp:ListItem><asp:ListItem Value="SupportRepresentative">The support representative</asp:ListItem><asp:ListItem Value="Customer">The customer</asp:ListItem><asp:ListItem Value="Both" Selected="True">Both</asp:ListItem></asp:RadioButtonList></asp:Panel>
<asp:Panel ID="uxPanelSLAHoursOfOperation" runat="server" Enabled="false"><asp:RadioButton ID="uxRadioButtonSLAHoursOfOperation24by7" runat="server" GroupName="HoursOfOperation" Text="24 hours, 7 days a week" /> <asp:RadioButton ID="uxRadioButtonSLAHoursOfOperationMthruF" runat="server" GroupName="HoursOfOperation" Checked="true" Text="Monday through Friday, from" />
<asp:DropDownList ID="uxDropDownListAMHoursOfOpertion" runat="server"><asp:ListItem Value="800">8:00 AM</asp:ListItem></asp:DropDownList> to <asp:DropDownList ID="uxDropDownListPMHoursOfOpertion" runat="server"><asp:ListItem Value="1700">5:00 PM</asp:ListItem></asp:DropDownList></asp:Panel>
<asp:Panel ID="uxPanelSLAEscalationType" runat="server" Enabled="false"><asp:RadioButtonList ID="uxRadioButtonListSLAEscalationType" runat="server"><asp:ListItem Value="None" Selected="True">No escalation</asp:ListItem></asp:RadioButtonList></asp:Panel>
</asp:Panel>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_Categories" runat="server" Title="Categories">
<asp:Panel ID="uxPanelCategoriesFeedback" runat="server" Visible="false"><asp:Label ID="uxLabelCategoriesFeedback" runat="server" /></asp:Panel>
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderCategoriesFeedback" runat="server" TargetControlID="uxPanelCategoriesFeedback" />
<asp:CheckBox ID="uxCheckBoxEnableCategories" runat="server" Text="Enable Categories" AutoPostBack="true" OnCheckedChanged="CheckBoxEnableCategories_CheckedChanged" />
<asp:Panel ID="uxPanelDefaultCategories" runat="server">
<asp:Label ID="uxLabelDefaultCategories" runat="server" Text="No categories exist yet." />
<asp:Label ID="uxLabelInstallDefaultCategories" runat="server" Text="Install the default categories?" />
<asp:RadioButtonList ID="uxRadioButtonListInstallDefaultCategories" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="InstallDefaultCategories_SelectedIndexChanged"><asp:ListItem Value="Yes" Selected="True">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanelDefaultCategoriesTreeView" runat="server">
<asp:TreeView ID="uxTreeViewDefaultCategories" runat="server" DataSourceID="uxXmlDataSourceDefaultCategories" ShowCheckBoxes="Root" ExpandDepth="0" OnDataBound="TreeViewDefaultCategories_DataBound"><DataBindings><asp:TreeNodeBinding DataMember="Category" TextField="Name" /></DataBindings></asp:TreeView>
<asp:XmlDataSource ID="uxXmlDataSourceDefaultCategories" runat="server" DataFile="~/Configuration/data/DefaultCategories.xml" XPath="/Categories/Category" />
</asp:Panel>
</asp:Panel>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_EndUserDesktops" runat="server" Title="End-User Desktops" OnActivate="WizardStep_EndUserDesktops_Activate">
<asp:Panel ID="uxPanelEUDFeedback" runat="server" Visible="false"><asp:Label ID="uxLabelEUDFeedback" runat="server" /></asp:Panel>
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderEUDFeedback" runat="server" TargetControlID="uxPanelEUDFeedback" />
<asp:CheckBox ID="uxCheckBoxEnableEndUserDesktop" runat="server" Text="Enable End User Desktop" AutoPostBack="true" OnCheckedChanged="CheckBoxEnableEndUserDesktop_CheckedChanged" />
<asp:Panel ID="uxPanelDefaultEUD" runat="server">
<asp:Label ID="uxLabelDefaultEUD" runat="server" Text="No end-user desktop exists yet." />
<asp:Label ID="uxLabelInstallDefaultEUD" runat="server" Text="Install the default end-user desktop?" />
<asp:RadioButtonList ID="uxRadioButtonListInstallDefaultEUD" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="InstallDefaultEUD_SelectedIndexChanged"><asp:ListItem Value="Yes" Selected="True">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanelDefaultEUDProperties" runat="server">
<asp:Label ID="uxLabelEudUrl" runat="server" Text="End User Desktop URL" AssociatedControlID="uxTextBoxEudUrl" /> <asp:TextBox ID="uxTextBoxEudUrl" runat="server" Columns="60" />
<asp:Label ID="uxLabelDefaultCustomerRequestOwner" runat="server" Text="Default owner of customer requests" AssociatedControlID="uxDropDownListDefaultCustomerRequestOwner" /> <asp:DropDownList ID="uxDropDownListDefaultCustomerRequestOwner" runat="server" />
</asp:Panel>
</asp:Panel>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_Finish" runat="server" Title="Finish" StepType="Finish">
<p>Click Finish to complete the configuration. See the <a id="uxLink_AdminGuide_Finish" runat="server" href="../Help/iSupportAdminGuide.pdf">Administrator Guide</a> and the <a id="uxLink_UserGuide_Finish" runat="server" href="../Help/iSupportUserGuide.pdf">User Guide</a> for what to set up next.</p>
</asp:WizardStep>
<asp:WizardStep ID="uxWizardStep_Complete" runat="server" Title="Complete" StepType="Complete">
<p>The configuration is complete. <a href="../Desktop/TabbedPages/TabbedDock.aspx">Go to the desktop</a>.</p>
</asp:WizardStep>
</WizardSteps>
</asp:Wizard>
<asp:CheckBox ID="uxCheckBoxShowWizard" runat="server" Text="Show this wizard at startup" AutoPostBack="true" OnCheckedChanged="CheckBoxDisplayAtStartup_CheckedChanged" />
<asp:Panel ID="uxPanelHelp" runat="server" Visible="false">
<asp:Panel ID="uxPanelHelpTitle" runat="server"><asp:Image ID="uxImageHelp" runat="server" AlternateText="Help" /> <asp:Label ID="uxLabelHelpTitle" runat="server" /></asp:Panel>
<asp:Panel ID="uxPanelHelpBody" runat="server">
<asp:MultiView ID="uxMultiViewHelp" runat="server"><asp:View ID="uxView_Default" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_Welcome" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_GlobalConfigurationOptions" runat="server">The address of this application, the reply-to address of its notifications and the mail server that sends them.</asp:View><asp:View ID="uxView_uxWizardStep_Groups" runat="server">Every support representative belongs to at least one group; create the groups first.</asp:View><asp:View ID="uxView_uxWizardStep_SupportRepresentatives" runat="server">Create at least one support representative besides the System Administrator account.</asp:View><asp:View ID="uxView_uxWizardStep_ServiceLevelAgreements" runat="server">The default service level agreement and whom it notifies.</asp:View><asp:View ID="uxView_uxWizardStep_Categories" runat="server">Categories classify incidents.</asp:View><asp:View ID="uxView_uxWizardStep_EndUserDesktops" runat="server">The end-user desktop lets customers submit and follow their incidents.</asp:View><asp:View ID="uxView_uxWizardStep_Finish" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_Complete" runat="server"></asp:View></asp:MultiView>
</asp:Panel>
</asp:Panel>
<ajax:DragPanelExtender ID="uxDragPanelExtender" runat="server" TargetControlID="uxPanelHelp" DragHandleID="uxPanelHelpTitle" />
<asp:Panel ID="uxPanelCancelHelp" runat="server" Visible="false">
<asp:Panel ID="uxCancelHelpTitle" runat="server"><asp:Image ID="uxCancelHelpImage" runat="server" AlternateText="Help" /> <asp:Label ID="uxLabelCancelHelpTitle" runat="server" Text="Cancel" /></asp:Panel>
<asp:Panel ID="uxPanelCancelHelpBody" runat="server">Cancel leaves the wizard; it opens where you left off next time. See the <a id="uxLink_AdminGuide_CancelHelp" runat="server" href="../Help/iSupportAdminGuide.pdf">Administrator Guide</a>.</asp:Panel>
</asp:Panel>
</form>
</body>
</html>
