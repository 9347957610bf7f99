<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.EmailAccountPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Email Account Page" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Administration/EmailProcessingInboxViewer.ascx" TagPrefix="uc" TagName="EmailProcessingInboxViewer" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/DefaultMappingSelect.ascx" TagPrefix="uc" TagName="DefaultMappingSelect" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Inbound" PageViewID="PageViewInbound" /><telerik:RadTab Text="Outbound" PageViewID="PageViewOutbound" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server">
<telerik:RadPageView ID="PageViewInbound" runat="server">
<asp:UpdatePanel ID="uxUpdatePanelMainContent" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_EmailBasics" runat="server">
<asp:Label ID="lblName" runat="server" Text="Name:" />
<asp:TextBox ID="txtAccountName" runat="server" />
<asp:Label ID="lblAccountActive" runat="server" Text="Account Active:" />
<asp:RadioButtonList ID="rbEmailAccountsActive" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblMailServerAccessProtocol" runat="server" Text="Mail Server Access Protocol:" />
<asp:RadioButtonList ID="rbMailServerAccessProtocol" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">POP3</asp:ListItem><asp:ListItem Value="1">IMAP4</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblUseSSL" runat="server" Text="Use SSL:" />
<asp:RadioButtonList ID="rbUseSSL" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblMailServerName" runat="server" Text="Mail Server Name:" />
<asp:TextBox ID="txtMailServerName" runat="server" />
<asp:Label ID="lblMailUserName" runat="server" Text="Mail User Name:" />
<asp:TextBox ID="txtMailUserName" runat="server" />
<asp:Label ID="lblMailPassword" runat="server" Text="Mail Password:" />
<asp:TextBox ID="txtPasswordDisplay" runat="server" TextMode="Password" OnPreRender="uxTextBox_txtPasswordDisplay_PreRender" />
<asp:HyperLink ID="hlMailPassword" runat="server" Text="Mail Password" Visible="false" />
<asp:HiddenField ID="txtPasswordDisplayHidden" runat="server" />
<asp:Label ID="lblMailServerPortNumber" runat="server" Text="Mail Server Port Number:" />
<asp:TextBox ID="txtMailServerPortNumber" runat="server" />
<asp:Label ID="lblMailTimeout" runat="server" Text="Mail Timeout:" />
<asp:TextBox ID="txtMailTimeout" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Inbox Messages:" />
<asp:LinkButton ID="uxLinkButton_ShowInboxMessages" runat="server" Text="Show Inbox Messages" OnClick="uxLinkButton_ShowInboxMessages_Click" />
<asp:Label ID="uxLabel_AttachAlternateVersion" runat="server" Text="Attach Alternate Version:" />
<asp:RadioButtonList ID="uxRadioButtonList_AttachAlternateVersion" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblIncludeSubjectFromEmail" runat="server" Text="Include Subject from Email:" />
<asp:RadioButtonList ID="rbIncludeSubject" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblIncludeBodyFromEmail" runat="server" Text="Include Body from Email:" />
<asp:RadioButtonList ID="rbIncludeBody" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblApproveNewCustomerEudAccess" runat="server" Text="Approve New Customer EUD Access:" />
<asp:RadioButtonList ID="rbApproveNewCustomerEudAccess" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:PlaceHolder ID="uxPlaceHolder_OTNOptions" runat="server">
<asp:Label ID="uxLabel_AppendAddressesToOTN" runat="server" Text="Append Addresses to Others to Notify:" />
<asp:RadioButtonList ID="uxRadioButtonList_AppendAddressesToOTN" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
</asp:PlaceHolder>
<asp:Label ID="lblEmailIncidentUpdateEnabled" runat="server" Text="Email Incident Update Enabled:" />
<asp:RadioButtonList ID="rbEmailIncidentUpdateEnabled" runat="server" RepeatDirection="Horizontal" onclick="emailIncidentUpdateEnabled_onClick()"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblEmailSendIncidentUpdateNotifToSender" runat="server" Text="Email Send Incident Update Notification to Sender:" />
<asp:RadioButtonList ID="rbEmailSendIncidentUpdateNotifToSender" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblEmailSendIncidentUpdateNotifToAssignee" runat="server" Text="Email Send Incident Update Notification to Assignee:" />
<asp:RadioButtonList ID="rbEmailSendIncidentUpdateNotifToAssignee" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblTemplateNote" runat="server" Text="Incident Template" />
<asp:Label ID="lblDefaultEmailOwner" runat="server" Text="Default Email Owner:" />
<asp:Label ID="lblDefaultEmailOwnerValue" runat="server" />
<a href="javascript:cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/SelectSupportRep.aspx', 500, 450, null);">Select</a>
<asp:Label ID="lblRouteMethod" runat="server" Text="Route Method:" />
<asp:RadioButtonList ID="rbRouteMethod" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rbRouteMethod_SelectedIndexChanged"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">By Name</asp:ListItem><asp:ListItem Value="2">By Group</asp:ListItem><asp:ListItem Value="3">By Location</asp:ListItem></asp:RadioButtonList>
<asp:PlaceHolder ID="uxPlaceHolder_RouteMethodDetails" runat="server" Visible="false">
<asp:Label ID="lblSelectKey" runat="server" />
<asp:DropDownList ID="ddlSelectKey" runat="server" />
</asp:PlaceHolder>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblDefaultEmailIncidentStatus" runat="server" Text="Default Email Incident Status:" />
<cs:IncidentStatusDropDownList ID="ddlDefaultEmailIncidentStatus" runat="server" />
<table><tr id="uxTableRow_DefaultEmailMapping" runat="server"><td>
<asp:LinkButton ID="uxLinkButton_DefaultEmailMapping" runat="server" OnClick="uxLinkButton_DefaultEmailMapping_Click" Text="Default Email Mapping" />
<asp:Label ID="uxLabel_DefaultEmailMappingImpact" runat="server" Text="Impact:" />
<asp:Label ID="uxLabel_DefaultEmailMappingImpactName" runat="server" />
<asp:Label ID="uxLabel_DefaultEmailMappingUrgency" runat="server" Text="Urgency:" />
<asp:Label ID="uxLabel_DefaultEmailMappingUrgencyName" runat="server" />
<asp:Label ID="uxLabel_DefaultEmailMappingPriority" runat="server" Text="Priority:" />
<asp:Label ID="uxLabel_DefaultEmailMappingPriorityName" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_DefaultEmailPriorty" runat="server"><td>
<asp:Label ID="lblDefaultEmailPriority" runat="server" Text="Default Email Priority:" />
<asp:DropDownList ID="ddlEmailPriority" runat="server"><asp:ListItem Value="0">Low</asp:ListItem><asp:ListItem Value="1">Medium</asp:ListItem><asp:ListItem Value="2">High</asp:ListItem><asp:ListItem Value="3">Emergency</asp:ListItem></asp:DropDownList>
</td></tr></table>
</asp:PlaceHolder>
<uc:EmailProcessingInboxViewer ID="uxInboxViewer_IncidentEmailProcessing" runat="server" OnCloseClicked="uxInboxViewer_IncidentEmailProcessing_CloseClicked" Visible="false" />
<uc:DefaultMappingSelect ID="uxMappingSelect_DefaultEmailMapping" runat="server" Visible="false" OnSelectedMappingChanged="uxMappingSelect_DefaultEmailMapping_SelectedMappingChanged" />
<input type="hidden" id="txtDefaultEmailOwnerDisplay" runat="server" />
<input type="hidden" id="txtDefaultEmailOwnerID" runat="server" />
<input type="hidden" id="txtDefaultEmailOwnerGroupID" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="PageViewOutbound" runat="server">
<asp:Label ID="lblEmailNotifyAddress" runat="server" Text="Email Notify Address:" />
<asp:TextBox ID="txtEmailNotifyAddress" runat="server" />
<asp:Label ID="lblUseLocalIISSMTP" runat="server" Text="Use Local IIS SMTP:" />
<asp:RadioButtonList ID="rbUseLocalIISSMTP" runat="server" RepeatDirection="Horizontal" onclick="useLocalIISSMTP_onClick()"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblOutboundMailServer" runat="server" Text="Outbound Mail Server:" />
<asp:TextBox ID="txtOutboundMailServer" runat="server" />
<asp:Label ID="lblOutboundMailPortNumber" runat="server" Text="Outbound Mail Port Number:" />
<asp:TextBox ID="txtOutboundMailPortNumber" runat="server" />
<asp:Label ID="lblOutboundMailUseSMTPAuthentication" runat="server" Text="Outbound Mail Use SMTP Authentication:" />
<asp:RadioButtonList ID="rbOutboundMailUseSMTPAuthentication" runat="server" RepeatDirection="Horizontal" onclick="useSMTPAuthentication_onClick()"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblOutboundMailUserName" runat="server" Text="Outbound Mail User Name:" />
<asp:TextBox ID="txtOutboundMailUserName" runat="server" />
<asp:Label ID="lblOutboundMailPassword" runat="server" Text="Outbound Mail Password:" />
<asp:TextBox ID="txtOutboundMailPassword" runat="server" TextMode="Password" />
<asp:HyperLink ID="hlOutboundMailPassword" runat="server" Text="Outbound Mail Password" Visible="false" />
<asp:HiddenField ID="txtOutboundPasswordHidden" runat="server" />
<asp:Label ID="lblOutboundMailConnectionEncryptionType" runat="server" Text="Outbound Mail Connection Encryption Type:" />
<asp:RadioButtonList ID="rbOutboundMailConnectionEncryptionType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">None</asp:ListItem><asp:ListItem Value="1">SSL</asp:ListItem><asp:ListItem Value="2">TLS</asp:ListItem></asp:RadioButtonList>
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" Value="0" />
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<input type="submit" id="btnSubmit" runat="server" value="Submit" onserverclick="Submit_OnClick" />
<div id="idDeleteButton" runat="server"></div>
</asp:Panel>
<asp:Panel ID="uxPanel_MappingsButtons" runat="server" Visible="false">
<asp:Button ID="uxButton_MappingCancel" runat="server" OnClick="uxButton_MappingCancel_Click" Text="Cancel" />
</asp:Panel>
<script type="text/javascript">
// The Yes/No choices that switch other fields on and off (EmailServerAccount.aspx.cs runs them when
// the page loads): updates to existing incidents by e-mail and whom they notify, the local IIS SMTP
// service instead of an outbound server, and SMTP authentication with its user name and password.
// A field switched off can't be edited: a text box becomes read-only (it is still posted, as the
// save reads it), a Yes/No choice is disabled and keeps its value.
function emailAccountField(id) { return document.querySelector('[id$="_' + id + '"]') || document.getElementById(id); }
function emailAccountChoice(id) {
	var checked = document.querySelector('[id*="_' + id + '_"]:checked');
	return checked ? checked.value : '';
}
function enableEmailAccountFields(ids, on) {
	for (var i = 0; i < ids.length; i++) {
		var el = emailAccountField(ids[i]);
		if (!el) { continue; }
		if (el.tagName == 'INPUT' || el.tagName == 'TEXTAREA') {
			el.readOnly = !on;
			el.style.backgroundColor = on ? '' : '#EEEEEE';
		} else {
			var choices = el.getElementsByTagName('input');
			for (var j = 0; j < choices.length; j++) { choices[j].disabled = !on; }
		}
	}
}
function emailIncidentUpdateEnabled_onClick() {
	enableEmailAccountFields(['rbEmailSendIncidentUpdateNotifToSender', 'rbEmailSendIncidentUpdateNotifToAssignee'], emailAccountChoice('rbEmailIncidentUpdateEnabled') == '1');
}
function useLocalIISSMTP_onClick() {
	enableEmailAccountFields(['txtOutboundMailServer', 'txtOutboundMailPortNumber', 'rbOutboundMailUseSMTPAuthentication', 'rbOutboundMailConnectionEncryptionType'], emailAccountChoice('rbUseLocalIISSMTP') != '1');
	useSMTPAuthentication_onClick();
}
// The default owner picked in the rep dialog (SelectSupportRep.aspx): the rep and his group, shown as the
// code shows a saved owner ("First Last - Group").
function setDefaultOwner(id, name, groupId, groupName) {
	var display = groupName ? name + ' - ' + groupName : name;
	emailAccountField('txtDefaultEmailOwnerID').value = id;
	emailAccountField('txtDefaultEmailOwnerGroupID').value = groupId || '0';
	emailAccountField('txtDefaultEmailOwnerDisplay').value = display;
	emailAccountField('lblDefaultEmailOwnerValue').innerHTML = display.replace(/&/g, '&amp;').replace(/</g, '&lt;');
}
function useSMTPAuthentication_onClick() {
	enableEmailAccountFields(['txtOutboundMailUserName', 'txtOutboundMailPassword'], emailAccountChoice('rbUseLocalIISSMTP') != '1' && emailAccountChoice('rbOutboundMailUseSMTPAuthentication') == '1');
}
</script>
</asp:Content>
