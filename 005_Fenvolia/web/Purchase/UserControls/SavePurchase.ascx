<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.PurchasePages.UserControls.SavePurchase" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<fw:FenvoliaDialog ID="dialogSavePurchase" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<cs:IncidentStatusDropDownList ID="ddlStatus" runat="server" />
<div id="divEditorBorder" runat="server"></div>
<asp:UpdatePanel ID="uxUpdatePanel_Save" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_HistoryNoteSpellCheck" runat="server">
<telerik:RadSpell ID="uxRadSpell_HistoryNote" runat="server" ControlToCheck="txtWorkHistoryComment" />
</div>
<div id="uxDiv_CustomerHistoryNoteSpellCheck" runat="server">
<telerik:RadSpell ID="uxRadSpell_CustomerHistoryNote" runat="server" ControlToCheck="txtCustomerHistoryComment" />
</div>
<div id="idMainDialogContent" runat="server">
<asp:Label ID="lblWorkHistory" runat="server" Text="Work History" />
<asp:Label ID="lblTimeWorked" runat="server" Text="Time Worked:" />
<asp:TextBox ID="txtTimeWorkedHr" runat="server" />
<asp:Label ID="uxLabel_TimeWorkedHr" runat="server" Text="Hours" />
<asp:TextBox ID="txtTimeWorkedMin" runat="server" />
<asp:Label ID="uxLabel_TimeWorkedMin" runat="server" Text="Minutes" />
<table><tr id="idWorkHistoryComment" runat="server"><td></td></tr></table>
<asp:TextBox ID="txtWorkHistoryComment" runat="server" />
<table><tr id="idLineItemAdd" runat="server"><td>
<asp:DropDownList ID="uxDropDownList_Products" runat="server" OnSelectedIndexChanged="uxDropDownList_Products_SelectedIndexChanged" />
<asp:Label ID="uxLabel_CurrencySymbol" runat="server" />
<asp:TextBox ID="uxTextBox_Rate" runat="server" />
<asp:DropDownList ID="uxDropDownList_LineItems" runat="server" OnSelectedIndexChanged="uxDropDownList_LineItems_SelectedIndexChanged" />
</td></tr></table>
</div>
<div id="idCustomerWorkHistory" runat="server">
<asp:Label ID="Label1" runat="server" Text="Customer History Comment:" />
<textarea id="txtCustomerHistoryComment" runat="server"></textarea>
</div>
<input type="button" id="btnOK" runat="server" value="OK" OnServerClick="btnOK_Click" />
<input type="button" id="btnCustomerHistoryOK" runat="server" value="Customer History OK" OnServerClick="btnCustomerHistoryOK_Click" />
<input type="button" id="btnCancel" runat="server" value="Cancel" OnServerClick="btnCancel_Click" />
<input type="hidden" id="txtCustStatusEnabled" runat="server" />
<input type="hidden" id="txtCustStatusWHUpdateEnabled" runat="server" />
<input type="hidden" id="txtCustStatusUpdateMethod" runat="server" />
<input type="hidden" id="txtWorkHistoryTimeRequired" runat="server" />
</fw:FenvoliaDialog>
<script type="text/javascript">var dialogSave_ClientID = '<%= dialogSavePurchase.ClientID %>';</script>
