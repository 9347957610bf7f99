<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ProblemPages.UserControls.Save" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SaveProblem" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_HistoryNoteSpellCheck" runat="server">
<telerik:RadSpell ID="uxRadSpell_HistoryNote" runat="server" ControlToCheck="txtWorkHistoryComment" />
</div>
<div id="uxDiv_IncidentResolutionSpellCheck" runat="server">
<asp:LinkButton ID="uxLinkButton_IncidentResolution" runat="server" Text="Incident Resolution" />
</div>
<div id="uxDiv_AddWorkHistory" runat="server">
<asp:Label ID="Label1" runat="server" Text="Work History" />
<asp:Label ID="lblTimeWorked" runat="server" Text="Time Worked:" />
<asp:TextBox ID="txtTimeWorkedHr" runat="server" />
<asp:TextBox ID="txtTimeWorkedMin" runat="server" />
<table><tr id="idWorkHistoryComment" runat="server"><td></td></tr></table>
<textarea id="txtWorkHistoryComment" runat="server"></textarea>
</div>
<div id="uxDiv_OtherActions" runat="server">
<table><tr id="uxTableRow_CreateKbase" runat="server"><td>
<asp:Label ID="Label2" runat="server" Text="Create Kbase:" />
<asp:RadioButtonList ID="uxRadioButtonList_CreateKbase" runat="server"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1">No</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxTableRow_UpdateIncidents" runat="server"><td>
<asp:Label ID="Label4" runat="server" Text="Update Related Incidents:" />
<asp:RadioButtonList ID="uxRadioButtonList_UpdateRelatedIncidents" runat="server"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1">No</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxTableRow_IncidentResolution" runat="server"><td>
<asp:Label ID="uxLabel_IncidentResolution" runat="server" Text="Incident Resolution:" />
<uc:FENVOLIAEditor ID="uxEditor_IncidentResolution" runat="server" />
</td></tr></table>
</div>
<table><tr id="uxTableRow_Buttons" runat="server"><td></td></tr></table>
<asp:Button ID="uxButton_Continue" runat="server" OnClick="uxButton_Continue_Click" Text="Continue" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<asp:HiddenField ID="uxHiddenField_TimeRequired" runat="server" />
</fw:FenvoliaDialog>
