<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.UserControls.Save" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SaveIncident" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_SavePortion" runat="server">
<div id="uxDiv_HistoryNoteSpellCheck" runat="server">
<telerik:RadSpell ID="uxRadSpell_HistoryNote" runat="server" ControlToCheck="txtWorkHistoryComment" />
</div>
<div id="uxDiv_CustomerHistoryNoteSpellCheck" runat="server">
<telerik:RadSpell ID="uxRadSpell_CustomerHistoryNote" runat="server" ControlToCheck="txtCustomerHistoryComment" />
</div>
<div id="idMainDialogContent" runat="server">
<asp:Label ID="lblStatus" runat="server" Text="Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_IncidentStatus" runat="server" />
<asp:Label ID="lblPriority" runat="server" Text="Priority:" />
<select id="ddlPriority" runat="server"><option value="0">Low</option><option value="1">Medium</option><option value="2">High</option><option value="3">Emergency</option></select>
<asp:Label ID="lblFollowUp" runat="server" Text="Follow Up:" />
<div id="idFollowUp" runat="server">
<telerik:RadDatePicker ID="uxRadDatePicker_FollowupDate" runat="server" />
</div>
<asp:Label ID="lblWorkHistory" runat="server" Text="Work History" />
<asp:Label ID="lblTimeWorked" runat="server" Text="Time Worked:" />
<asp:TextBox ID="txtTimeWorkedHr" runat="server" />
<asp:Label ID="uxLabel_Hours" runat="server" Text="Hours" />
<asp:TextBox ID="txtTimeWorkedMin" runat="server" />
<asp:Label ID="uxLabel_Minutes" runat="server" Text="Minutes" />
<table><tr id="idWorkHistoryComment" runat="server"><td></td></tr></table>
<textarea id="txtWorkHistoryComment" runat="server"></textarea>
<table><tr id="uxTableRow_ApplyToServiceContract" runat="server"><td>
<asp:Label ID="uxLabel_ApplyToServiceContract" runat="server" Text="Apply To Service Contract:" />
<asp:CheckBox ID="uxCheckBox_ApplyToServiceContract" runat="server" Text="Apply To Service Contract" />
</td></tr></table>
</div>
<div id="idCustomerWorkHistory" runat="server">
<asp:Label ID="Label1" runat="server" Text="Customer History Comment:" />
<textarea id="txtCustomerHistoryComment" runat="server"></textarea>
</div>
<input type="button" id="btnOK" runat="server" value="OK" OnServerClick="uxButton_Continue_Click" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_IncidentResolution" runat="server">
<asp:LinkButton ID="uxLinkButton_IncidentResolution" runat="server" Text="Incident Resolution" />
<uc:FENVOLIAEditor ID="uxEditor_IncidentResolution" runat="server" />
<asp:Button ID="uxButton_IncidentResolutionOk" runat="server" OnClick="uxButton_Continue_Click" Text="Incident Resolution Ok" />
<asp:Button ID="uxButton_IncidentResolutionCancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Incident Resolution Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_KbasePortion" runat="server">
<asp:Button ID="uxButton_SaveKbaseYes" runat="server" OnClientClick="document.querySelector('[id$=uxHiddenField_SaveToKbaseDecision]').value = 'True';" OnClick="uxButton_Continue_Click" Text="Save Kbase Yes" />
<asp:Button ID="uxButton_SaveKbaseNo" runat="server" OnClick="uxButton_Continue_Click" Text="Save Kbase No" />
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_SaveToKbaseDecision" runat="server" />
</fw:FenvoliaDialog>
