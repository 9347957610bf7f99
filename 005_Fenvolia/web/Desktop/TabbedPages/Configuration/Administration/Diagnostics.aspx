<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Administration.Diagnostics" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Diagnostics" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<script type="text/javascript">
// Send Email asks for the addressee, sender and subject and posts the report's Send Email.
function emailDiagnosisReport() {
	var to = prompt('Send the report to:', ''); if (!to) return;
	var from = prompt('From:', ''); if (!from) return;
	var field = function (id) { return document.querySelector('[id$="' + id + '"]'); };
	field('uxHiddenField_EmailTo').value = to;
	field('uxHiddenField_EmailFrom').value = from;
	field('uxHiddenField_EmailSubject').value = 'Diagnosis Report: ' + field('diagnosisReportTitle').textContent;
	field('uxButton_SendEmail').click();
}
</script>
<asp:PlaceHolder ID="uxPlaceHolder_Create" runat="server">
<table><tr><td><asp:Label ID="uxLabel_Title" runat="server" Text="Title:" /></td><td>
<asp:TextBox ID="uxTextBox_Title" runat="server" Columns="60" MaxLength="255" />
<asp:ImageButton ID="uxImageButton_TitleSpellCheck" runat="server" Visible="false" />
<telerik:RadSpell ID="uxRadSpell_Title" runat="server" ControlToCheck="uxTextBox_Title" /></td></tr>
<tr><td><asp:Label ID="uxLabel_Comments" runat="server" Text="Comments:" /></td><td>
<asp:TextBox ID="uxTextBox_Comments" runat="server" TextMode="MultiLine" Rows="8" Columns="60" />
<asp:ImageButton ID="uxImageButton_CommentsSpellCheck" runat="server" Visible="false" />
<telerik:RadSpell ID="uxRadSpell_Comments" runat="server" ControlToCheck="uxTextBox_Comments" /></td></tr></table>
<asp:Button ID="uxButton_Create" runat="server" OnClick="uxButton_Create_Click" Text="Create" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" OnClientClick="document.location.href = '../ViewConfigDocuments.aspx?menuid=diagnostics'; return false;" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_View" runat="server" Visible="false">
<a id="idPrintButton" runat="server" href="javascript:window.print();">Print</a>
<a id="idEmailButton" runat="server" href="javascript:emailDiagnosisReport();">Email</a>
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" OnClientClick="return confirm('Delete this diagnosis report?');" />
<table id="tdDiagnosisReport" runat="server"><tr><td>
<asp:Label ID="lblRPTTitle" runat="server" Text="Title: " />
<b id="diagnosisReportTitle"><asp:Literal ID="txtRPTTitle" runat="server" /></b><br />
<asp:Label ID="lblRPTCreatedBy" runat="server" Text="Created by: " />
<asp:Literal ID="txtRPTName" runat="server" /><br />
<asp:Label ID="lblRPTCreated" runat="server" Text="Created: " />
<asp:Literal ID="txtRPTCreated" runat="server" /><br />
<asp:Label ID="lblRPTComments" runat="server" Text="Comments: " />
<asp:Literal ID="txtRPTComments" runat="server" />
<table><tr><td id="tdDiagnosisTable" runat="server"></td></tr></table>
</td></tr></table>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_EmailTo" runat="server" />
<asp:HiddenField ID="uxHiddenField_EmailFrom" runat="server" />
<asp:HiddenField ID="uxHiddenField_EmailSubject" runat="server" />
<asp:Button ID="uxButton_SendEmail" runat="server" OnClick="uxButton_SendEmail_Click" Text="Send Email" style="display: none" />
</asp:PlaceHolder>
</asp:Content>
