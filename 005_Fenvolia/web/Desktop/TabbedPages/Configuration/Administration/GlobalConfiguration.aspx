<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Administration.GlobalConfiguration" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Global Configuration" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageStyle" runat="server">
<script type="text/javascript">
// Approvals turned off while work items wait for approval: the submit stops and writes
// handleApprovalChange('True'|'False', ...) for pending incidents, changes and purchases at the top
// of the form, before the page's controls, so this stands in the head. OK cancels those approvals
// and saves the settings (Cancel Approvals); Cancel leaves everything unsaved.
function handleApprovalChange(incidentPending, changePending, purchasePending) {
	var kinds = [], pending = { incidents: incidentPending, changes: changePending, purchases: purchasePending };
	for (var k in pending) { if (pending[k] == 'True') { kinds.push(k); } }
	var list = kinds.length > 1 ? kinds.slice(0, -1).join(', ') + ' and ' + kinds[kinds.length - 1] : kinds.join('');
	function ask() {
		if (confirm('There are ' + list + ' pending approval.\nTurning approvals off cancels their approvals.\n\nClick OK to cancel the pending approvals and save the settings, or Cancel to save nothing.')) {
			document.querySelector('[id$="_uxButton_CancelApprovals"]').click();
		}
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', ask); } else { ask(); }
}
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Functionality" PageViewID="uxPageViewFunctionality" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server">
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:Label ID="uxLabel_TechURL" runat="server" Text="Tech URL:" />
<asp:TextBox ID="uxTextBox_TechURL" runat="server" />
<asp:Label ID="uxLabel_LoginTimeOut" runat="server" Text="Login Time Out:" />
<asp:TextBox ID="uxTextBox_LoginTimeOut" runat="server" />
<asp:Label ID="uxLabel_CustomDict" runat="server" Text="Custom Dictionary:" />
<asp:TextBox ID="uxTextBox_CurWord" runat="server" />
<asp:ListBox ID="uxListBox_Words" runat="server" />
<asp:Label ID="uxLabel_EmailNotifyAddress" runat="server" Text="Email Notify Address:" />
<asp:TextBox ID="uxTextBox_EmailNotifyAddress" runat="server" />
<asp:Label ID="uxLabel_UseLocalIISSMTP" runat="server" Text="Use Local IIS SMTP:" />
<uc:ToggleButton ID="uxToggleButton_UseLocalIISSMTP" runat="server" />
<asp:Label ID="uxLabel_OutboundMailServer" runat="server" Text="Outbound Mail Server:" />
<asp:TextBox ID="uxTextBox_OutboundMailServer" runat="server" />
<asp:Label ID="uxLabel_OutboundMailPortNumber" runat="server" Text="Outbound Mail Port Number:" />
<asp:TextBox ID="uxTextBox_OutboundMailPortNumber" runat="server" />
<asp:Label ID="uxLabel_OutboundMailUseSMTPAuthentication" runat="server" Text="Outbound Mail Use SMTP Authentication:" />
<uc:ToggleButton ID="uxToggleButton_OutboundMailUseSMTPAuthentication" runat="server" />
<asp:Label ID="uxLabel_OutboundMailUserName" runat="server" Text="Outbound Mail User Name:" />
<asp:TextBox ID="uxTextBox_OutboundMailUserName" runat="server" />
<asp:Label ID="uxLabel_OutboundMailPassword" runat="server" Text="Outbound Mail Password:" />
<asp:HyperLink ID="uxHyperLink_OutboundMailPassword" runat="server" Text="Outbound Mail Password" />
<asp:Label ID="uxLabel_OutboundMailConnectionEncryptionType" runat="server" Text="Outbound Mail Connection Encryption Type:" />
<asp:RadioButtonList ID="uxRadioButtonList_OutboundMailConnectionEncryptionType" runat="server"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">SSL</asp:ListItem><asp:ListItem Value="2">TLS</asp:ListItem></asp:RadioButtonList>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewFunctionality" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_MobileDesktop" runat="server">
<asp:Label ID="uxLabel_UseMobileDesktop" runat="server" Text="Use Mobile Desktop:" />
<uc:ToggleButton ID="uxToggleButton_UseMobileDesktop" runat="server" />
<div id="uxDiv_MobileOptions" runat="server">
<asp:Label ID="uxLabel_MobileDesktopUrl" runat="server" Text="Mobile Desktop URL:" />
<asp:TextBox ID="uxTextBox_MobileDesktopUrl" runat="server" />
</div>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_EndUserDesktop" runat="server">
<asp:Label ID="uxLabel_UseEUD" runat="server" Text="Use EUD:" />
<uc:ToggleButton ID="uxToggleButton_UseEUD" runat="server" />
<div id="uxDiv_EUDOptions" runat="server">
<asp:Label ID="uxLabel_EUDURL" runat="server" Text="EUD URL:" />
<asp:TextBox ID="uxTextBox_EUDURL" runat="server" />
</div>
</asp:PlaceHolder>
<asp:Label ID="uxLabel_UsePermissions" runat="server" Text="Use Permissions:" />
<uc:ToggleButton ID="uxToggleButton_UsePermissions" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Categories" runat="server">
<asp:Label ID="uxLabel_UseCategories" runat="server" Text="Use Categories:" />
<uc:ToggleButton ID="uxToggleButton_UseCategories" runat="server" />
<div id="uxDiv_CategoryOptions" runat="server">
<asp:Label ID="uxLabel_CategoryDepth" runat="server" Text="Category Depth:" />
<asp:DropDownList ID="uxDropDownList_CategoryDepth" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem></asp:DropDownList>
</div>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_CMDB" runat="server">
<asp:Label ID="uxLabel_UseCMDB" runat="server" Text="Use CMDB:" />
<uc:ToggleButton ID="uxToggleButton_UseCMDB" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ServiceCatalogs" runat="server">
<asp:Label ID="uxLabel_UseServiceCatalogs" runat="server" Text="Use Service Catalogs:" />
<uc:ToggleButton ID="uxToggleButton_UseServiceCatalogs" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Asset" runat="server">
<asp:Label ID="uxLabel_UseAsset" runat="server" Text="Use Asset:" />
<uc:ToggleButton ID="uxToggleButton_UseAsset" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Purchasing" runat="server">
<asp:Label ID="uxLabel_UsePurchasing" runat="server" Text="Use Purchasing:" />
<uc:ToggleButton ID="uxToggleButton_UsePurchasing" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Survey" runat="server">
<asp:Label ID="uxLabel_UseSurvey" runat="server" Text="Use Survey:" />
<uc:ToggleButton ID="uxToggleButton_UseSurvey" runat="server" />
<div id="uxDiv_SurveyOptions" runat="server">
<asp:Label ID="uxLabel_SurveyURL" runat="server" Text="Survey URL:" />
<asp:TextBox ID="uxTextBox_SurveyURL" runat="server" />
<asp:Label ID="uxLabel_SurveyExistingQuestionsEdit" runat="server" Text="Survey Existing Questions Edit:" />
<uc:ToggleButton ID="uxToggleButton_SurveyExistingQuestionsEdit" runat="server" />
<asp:Label ID="uxLabel_OthersToNotifyQuestion" runat="server" Text="Others to Notify Question:" />
<uc:ToggleButton ID="uxToggleButton_OthersToNotifyQuestion" runat="server" />
</div>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Approvals" runat="server">
<asp:Label ID="uxLabel_IncidentApprovals" runat="server" Text="Incident Approvals:" />
<uc:ToggleButton ID="uxToggleButton_IncidentApprovals" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ServiceDeskFeatures" runat="server">
<asp:Label ID="uxLabel_ProblemManagement" runat="server" Text="Problem Management:" />
<uc:ToggleButton ID="uxToggleButton_ProblemManagement" runat="server" />
<asp:Label ID="uxLabel_ChangeManagement" runat="server" Text="Change Management:" />
<uc:ToggleButton ID="uxToggleButton_ChangeManagement" runat="server" />
</asp:PlaceHolder>
<asp:Label ID="uxLabel_UseSilverlightCharts" runat="server" Text="Use Silverlight Charts:" />
<uc:ToggleButton ID="uxToggleButton_UseSilverlightCharts" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ServiceContracts" runat="server">
<asp:Label ID="uxLabel_UseServiceContracts" runat="server" Text="Use Service Contracts:" />
<uc:ToggleButton ID="uxToggleButton_UseServiceContracts" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_MultiLevelCompanies" runat="server">
<asp:Label ID="uxLabel_UseMultiLevelCompanies" runat="server" Text="Use Multi Level Companies:" />
<uc:ToggleButton ID="uxToggleButton_UseMultiLevelCompanies" runat="server" />
</asp:PlaceHolder>
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:HiddenField ID="uxHiddenField_DictionaryWords" runat="server" />
<asp:HiddenField ID="uxHiddenField_SCEWithChangeTemplateCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_SCEWithPurchaseTemplateCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_SCEWithConfigurationItemCount" runat="server" />
<asp:Button ID="uxButton_CancelApprovals" runat="server" OnClick="uxButton_CancelApprovals_Click" Text="Cancel Approvals" style="display:none" />
</asp:Content>
