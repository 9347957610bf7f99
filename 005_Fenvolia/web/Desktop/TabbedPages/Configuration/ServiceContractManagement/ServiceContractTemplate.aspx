<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceContractManagement.ServiceContractTemplatePage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Service Contract Template" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" Value="0" />
<table>
<tr><td>Name:</td><td><asp:TextBox ID="uxTextBox_Name" runat="server" MaxLength="100" /></td></tr>
<tr><td>Type:</td><td><asp:DropDownList ID="uxDropDownList_Type" runat="server" /></td></tr>
<tr><td>Status:</td><td><cs:ServiceContractStatusDropDownList ID="uxDropDownList_Status" runat="server" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="uxCheckBox_AvailableToReps" runat="server" Text="Available to Support Representatives" Checked="true" /></td></tr>
<tr><td>Count:</td><td><asp:RadioButtonList ID="uxRadioButtonList_DurationCountType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Text="Hours" Selected="True" /><asp:ListItem Value="1" Text="Work Items" /></asp:RadioButtonList>
<asp:CheckBoxList ID="uxCheckBoxList_DurationEntitySelection" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="2" Text="Incidents" /><asp:ListItem Value="4" Text="Changes" /></asp:CheckBoxList>
<asp:TextBox ID="uxTextBox_DurationCount" runat="server" Text="0" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="uxCheckBox_EnableAutomatedReminder" runat="server" Text="Enable Automated Reminder" /></td></tr>
<tr><td>Remind when remaining:</td><td><asp:TextBox ID="uxTextBox_ReminderValueOne" runat="server" Text="0" /></td></tr>
<tr><td>Remind days before end:</td><td><asp:TextBox ID="uxTextBox_ReminderValueTwo" runat="server" Text="0" /></td></tr>
<tr><td>Comments:</td><td><asp:TextBox ID="uxTextBox_Comments" runat="server" TextMode="MultiLine" Rows="5" /></td></tr>
</table>
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" OnClientClick="return confirm('Delete this service contract template?');" />
</asp:Content>
