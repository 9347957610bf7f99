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
<asp:Wizard ID="uxWizardControl" runat="server"><WizardSteps><asp:WizardStep ID="uxWizardStep_Welcome" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_GlobalConfigurationOptions" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_Groups" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_SupportRepresentatives" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_ServiceLevelAgreements" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_Categories" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_EndUserDesktops" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_Finish" runat="server"></asp:WizardStep><asp:WizardStep ID="uxWizardStep_Complete" runat="server"></asp:WizardStep></WizardSteps></asp:Wizard>
<asp:PlaceHolder ID="uxPlaceHolder_FullLicenseFeatures" runat="server" />
<a id="uxLink_UserGuide_WelcomeStep" runat="server"></a>
<a id="uxLink_AdminGuide_WelcomeStep" runat="server"></a>
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderGlobalConfigurationOptionsFeedback" runat="server" TargetControlID="uxPanelGlobalConfigurationOptionsFeedback" />
<asp:Panel ID="uxPanelGlobalConfigurationOptionsFeedback" runat="server" />
<asp:Label ID="uxLabelGlobalConfigurationOptionsFeedback" runat="server" />
<asp:Label ID="uxLabelApplicationUrl" runat="server" />
<asp:TextBox ID="uxTextBoxApplicationUrl" runat="server" />
<asp:Label ID="uxLabelEmailNotificationAddress" runat="server" />
<asp:TextBox ID="uxTextBoxEmailNotificationAddress" runat="server" />
<asp:Label ID="uxLabelUseLocalSMTPServer" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonListUseLocalSMTPServer" runat="server"><asp:ListItem Value="0">0</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanelOutboundSMTPServer" runat="server" />
<asp:Label ID="uxLabelOutboundSMTPServer" runat="server" />
<asp:TextBox ID="uxTextBoxOutboundSMTPServer" runat="server" />
<asp:CheckBox ID="uxCheckBoxShowWizard" runat="server" Text="Show Wizard" />
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderGroupFeedback" runat="server" TargetControlID="uxPanelGroupFeedback" />
<asp:Panel ID="uxPanelGroupFeedback" runat="server" />
<asp:Label ID="uxLabelGroupFeedback" runat="server" />
<asp:Panel ID="uxPanelGroups" runat="server" />
<asp:LinkButton ID="uxLinkButtonCreateGroup" runat="server" Text="Create Group" />
<fw:FenvoliaGridView ID="uxGridViewGroups" runat="server" />
<asp:Panel ID="uxPanelGroupDetail" runat="server" />
<asp:DetailsView ID="uxDetailsViewGroup" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSourceGroups" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSourceGroupDetail" runat="server" />
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderSupportRepresentativeFeedBack" runat="server" TargetControlID="uxPanelSupportRepresentativeFeedback" />
<asp:Panel ID="uxPanelSupportRepresentativeFeedback" runat="server" />
<asp:Label ID="uxLabelSupportRepresentativeFeedback" runat="server" />
<asp:Panel ID="uxPanelSupportRepresentatives" runat="server" />
<asp:LinkButton ID="uxLinkButtonCreateSupportRepresentative" runat="server" Text="Create Support Representative" />
<fw:FenvoliaGridView ID="uxGridViewSupportRepresentatives" runat="server" />
<asp:Panel ID="uxPanelSupportRepresentativeDetail" runat="server" />
<asp:DetailsView ID="uxDetailsViewSupportRepresentative" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSourceSupportRepresentatives" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSourceSupportRepresentativeDetail" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSourceSupportRepresentativeGroups" runat="server" />
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderSLAFeedback" runat="server" TargetControlID="uxPanelSLAFeedback" />
<asp:Panel ID="uxPanelSLAFeedback" runat="server" />
<asp:Label ID="uxLabelSLAFeedback" runat="server" />
<asp:Panel ID="uxPanelSLADefaultSettings" runat="server" />
<asp:Label ID="uxLabelSLAName" runat="server" />
<asp:TextBox ID="uxTextBoxSLAName" runat="server" />
<asp:Panel ID="uxPanelNotificationOptions" runat="server" />
<asp:Label ID="uxLabelNotificationOptions" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonListNotificationOptions" runat="server" />
<asp:Panel ID="uxPanelSLAHoursOfOperation" runat="server" />
<asp:RadioButton ID="uxRadioButtonSLAHoursOfOperation24by7" runat="server" Text="SLAHours Of Operation24by7" />
<asp:RadioButton ID="uxRadioButtonSLAHoursOfOperationMthruF" runat="server" Text="SLAHours Of Operation Mthru F" />
<asp:DropDownList ID="uxDropDownListAMHoursOfOpertion" runat="server" />
<asp:DropDownList ID="uxDropDownListPMHoursOfOpertion" runat="server" />
<asp:Panel ID="uxPanelSLAEscalationType" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonListSLAEscalationType" runat="server" />
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderCategoriesFeedback" runat="server" TargetControlID="uxPanelCategoriesFeedback" />
<asp:Panel ID="uxPanelCategoriesFeedback" runat="server" />
<asp:Label ID="uxLabelCategoriesFeedback" runat="server" />
<asp:CheckBox ID="uxCheckBoxEnableCategories" runat="server" Text="Enable Categories" />
<asp:Panel ID="uxPanelDefaultCategories" runat="server" />
<asp:Label ID="uxLabelDefaultCategories" runat="server" />
<asp:Label ID="uxLabelInstallDefaultCategories" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonListInstallDefaultCategories" runat="server"><asp:ListItem Value="Yes">Yes</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanelDefaultCategoriesTreeView" runat="server" />
<asp:TreeView ID="uxTreeViewDefaultCategories" runat="server" />
<asp:XmlDataSource ID="uxXmlDataSourceDefaultCategories" runat="server" />
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderEUDFeedback" runat="server" TargetControlID="uxPanelEUDFeedback" />
<asp:Panel ID="uxPanelEUDFeedback" runat="server" />
<asp:Label ID="uxLabelEUDFeedback" runat="server" />
<asp:CheckBox ID="uxCheckBoxEnableEndUserDesktop" runat="server" Text="Enable End User Desktop" />
<asp:Panel ID="uxPanelDefaultEUD" runat="server" />
<asp:Label ID="uxLabelDefaultEUD" runat="server" />
<asp:Label ID="uxLabelInstallDefaultEUD" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonListInstallDefaultEUD" runat="server"><asp:ListItem Value="Yes">Yes</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanelDefaultEUDProperties" runat="server" />
<asp:Label ID="uxLabelEudUrl" runat="server" />
<asp:TextBox ID="uxTextBoxEudUrl" runat="server" />
<asp:Label ID="uxLabelDefaultCustomerRequestOwner" runat="server" />
<asp:DropDownList ID="uxDropDownListDefaultCustomerRequestOwner" runat="server" />
<a id="uxLink_AdminGuide_Finish" runat="server"></a>
<a id="uxLink_UserGuide_Finish" runat="server"></a>
<asp:Panel ID="uxPanelHelp" runat="server" />
<ajax:DragPanelExtender ID="uxDragPanelExtender" runat="server" TargetControlID="form1" />
<asp:Panel ID="uxPanelHelpTitle" runat="server" />
<asp:Image ID="uxImageHelp" runat="server" />
<asp:Label ID="uxLabelHelpTitle" runat="server" />
<asp:Panel ID="uxPanelHelpBody" runat="server" />
<asp:MultiView ID="uxMultiViewHelp" runat="server"><asp:View ID="uxView_Default" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_Welcome" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_GlobalConfigurationOptions" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_Groups" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_SupportRepresentatives" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_ServiceLevelAgreements" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_Categories" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_EndUserDesktops" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_Finish" runat="server"></asp:View><asp:View ID="uxView_uxWizardStep_Complete" runat="server"></asp:View></asp:MultiView>
<asp:Panel ID="uxPanelCancelHelp" runat="server" />
<asp:Panel ID="uxCancelHelpTitle" runat="server" />
<asp:Image ID="uxCancelHelpImage" runat="server" />
<asp:Label ID="uxLabelCancelHelpTitle" runat="server" />
<asp:Panel ID="uxPanelCancelHelpBody" runat="server" />
<a id="uxLink_AdminGuide_CancelHelp" runat="server"></a>
</form>
</body>
</html>
