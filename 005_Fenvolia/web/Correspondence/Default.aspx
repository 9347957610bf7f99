<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CorrespondencePages.CorrespondencePage" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Correspondence Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<input type="hidden" id="txtIsPreview" runat="server" value="False" />
<input type="hidden" id="txtIsInitialLoad" runat="server" value="True" />
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
<input type="hidden" id="txtModule" runat="server" />
<input type="hidden" id="txtID" runat="server" />
<input type="button" id="btnCancel" runat="server" value="Cancel" />
<input type="button" id="btnSend" runat="server" value="Send" />
<input type="hidden" id="txtIsResend" runat="server" value="False" />
<input type="hidden" id="txtIncidentId" runat="server" />
<input type="hidden" id="txtProblemId" runat="server" />
<input type="hidden" id="txtPurchaseId" runat="server" />
<input type="hidden" id="txtChangeId" runat="server" />
<input type="hidden" id="txtServiceContractId" runat="server" />
<input type="hidden" id="txtConfigurationItemId" runat="server" />
<input type="hidden" id="txtCustomerId" runat="server" />
<input type="hidden" id="txtgwieMailBody" runat="server" />
<input type="hidden" id="txtHiddenSubject" runat="server" />
<asp:Label ID="lblFrom" runat="server" Text="From:" />
<asp:Label ID="lblDate" runat="server" Text="Date:" />
<asp:Button ID="btnTo" runat="server" Text="To" />
<asp:TextBox ID="txtTo" runat="server" />
<asp:Label ID="lblTime" runat="server" Text="Time:" />
<asp:Button ID="btnCC" runat="server" Text="CC" />
<asp:TextBox ID="txtCC" runat="server" />
<asp:TextBox ID="txtCCPreview" runat="server" />
<asp:Label ID="lblPriority" runat="server" Text="Priority:" />
<asp:Button ID="btnBCC" runat="server" Text="BCC" />
<asp:TextBox ID="txtBCC" runat="server" />
<a id="lnkPreview" runat="server" href="javascript:OpenPreview();">Preview</a>
<asp:TextBox ID="txtSubject" runat="server" />
<asp:ImageButton ID="uxImageButton_SubjectSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Subject');" />
<telerik:RadSpell ID="uxRadSpell_Subject" runat="server" ControlToCheck="txtSubject" ButtonType="None" />
<asp:Label ID="lblSubject" runat="server" Text="Subject:" />
<asp:DropDownList ID="drdFrom" runat="server" />
<asp:Label ID="lblDateValue" runat="server" />
<asp:Label ID="lblTimeValue" runat="server" />
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
<asp:TextBox ID="txtMailBody" runat="server" />
<asp:DropDownList ID="drdPriority" runat="server" />
<asp:CheckBox ID="chkCCOthersToNotify" runat="server" Text="CC Others To Notify" />
<input type="hidden" id="txtDataSource" runat="server" />
<input type="hidden" id="txtEmailGuid" runat="server" />
<cs:FenvoliaRadMenu ID="menuBar" runat="server" />
<uc:FENVOLIAEditor ID="gwieMailBody" runat="server" />
<asp:CheckBox ID="chkSendToFromTemplate" runat="server" Text="Send To From Template" />
<asp:TextBox ID="txtSendToFromTemplate" runat="server" />
<asp:Label ID="lblAlsoSendTo" runat="server" Text="Also Send To:" />
<asp:HiddenField ID="uxHiddenField_gwieMailBody" runat="server" />
</form>
</body>
</html>
