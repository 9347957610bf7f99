<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ChangePages.UserControls.Save" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SaveChange" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_SpellCheck" runat="server">
<telerik:RadSpell ID="uxRadSpell" runat="server" ControlToCheck="uxTextBox_WorkHistoryEntry" />
</div>
<asp:Panel ID="uxPanel_WorkHistory" runat="server">
<asp:Label ID="uxLabel_WorkHisory" runat="server" Text="Work History" />
<asp:Label ID="uxLabel_TimeWorked" runat="server" Text="Time Worked:" />
<asp:TextBox ID="uxTextBox_TimeWorkedHours" runat="server" />
<asp:Label ID="uxLabel_TimeWorkedHours" runat="server" Text="Hours" />
<asp:TextBox ID="uxTextBox_TimeWorkedMins" runat="server" />
<asp:Label ID="uxLabel_TimeWorkedMins" runat="server" Text="Minutes" />
<asp:TextBox ID="uxTextBox_WorkHistoryEntry" runat="server" />
<asp:CheckBox ID="uxCheckBox_ApplyToServiceContract" runat="server" Text="Apply To Service Contract" />
</asp:Panel>
<asp:Panel ID="uxPanel_CustomerWorkHistory" runat="server">
<asp:Label ID="uxLabel_CustomerWorkHisory" runat="server" Text="Customer Work History:" />
<asp:TextBox ID="uxTextBox_CustomerWorkHistoryEntry" runat="server" />
</asp:Panel>
<asp:Panel ID="uxPanel_ChildActions" runat="server">
<asp:Label ID="uxLabel_UpdateChildChanges" runat="server" Text="Update Child Changes:" />
<asp:RadioButtonList ID="uxRadioButtonList_UpdateChildChanges" runat="server"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1">No</asp:ListItem></asp:RadioButtonList>
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_ChildResults');" />
<uc:FENVOLIAEditor ID="uxEditor_ChildResults" runat="server" />
</asp:Panel>
<asp:Panel ID="uxPanel_OtherActions" runat="server">
<asp:Panel ID="uxPanel_UpdateIncidents" runat="server">
<asp:Label ID="uxLabel_UpdateRelatedIncidents" runat="server" Text="Update Related Incidents:" />
<asp:ImageButton ID="uxImageButton_IncidentSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_IncidentResolution');" />
<asp:RadioButtonList ID="uxRadioButtonList_UpdateRelatedIncidents" runat="server"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1">No</asp:ListItem></asp:RadioButtonList>
<uc:FENVOLIAEditor ID="uxEditor_IncidentResolution" runat="server" />
</asp:Panel>
<asp:Panel ID="uxPanel_UpdateProblems" runat="server">
<asp:Label ID="uxLabel_UpdateRelatedProblems" runat="server" Text="Update Related Problems:" />
<asp:ImageButton ID="uxImageButton_ProblemSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_ProblemResolution');" />
<asp:RadioButtonList ID="uxRadioButtonList_UpdateRelatedProblems" runat="server"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1">No</asp:ListItem></asp:RadioButtonList>
<uc:FENVOLIAEditor ID="uxEditor_ProblemResolution" runat="server" />
</asp:Panel>
</asp:Panel>
<asp:Button ID="uxButton_Continue" runat="server" OnClick="uxButton_Continue_Click" Text="Continue" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedRequired" runat="server" />
</fw:FenvoliaDialog>
