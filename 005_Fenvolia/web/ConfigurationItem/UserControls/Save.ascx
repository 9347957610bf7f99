<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ConfigurationItemPages.UserControls.Save" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SaveConfigurationItem" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_StatusChangedReason" runat="server">
<asp:Label ID="Label1" runat="server" Text="Status Changed Reason:" />
<telerik:RadSpell ID="uxRadSpell_StatusChangedReason" runat="server" ControlToCheck="uxTextBox_StatusChangedReason" />
<asp:TextBox ID="uxTextBox_StatusChangedReason" runat="server" />
</div>
<div id="uxDiv_WorkHistory" runat="server">
<asp:Label ID="uxLabel_WorkHisory" runat="server" Text="Work History:" />
<telerik:RadSpell ID="uxRadSpell_WorkHistoryEntry" runat="server" ControlToCheck="uxTextBox_WorkHistoryEntry" />
<asp:TextBox ID="uxTextBox_WorkHistoryEntry" runat="server" />
</div>
<asp:Button ID="uxButton_Continue" runat="server" OnClick="uxButton_Continue_Click" Text="Continue" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</fw:FenvoliaDialog>
