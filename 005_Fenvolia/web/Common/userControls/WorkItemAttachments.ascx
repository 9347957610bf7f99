<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.WorkItemAttachments" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<table><tr id="trAddAttachment" runat="server"><td>
<asp:Label ID="lblAttachment" runat="server" Text="Attachment:" />
<telerik:RadAsyncUpload ID="AsyncUpload1" runat="server" />
<input type="button" id="btnAdd" runat="server" value="Add" />
</td></tr></table>
<table><tr><td id="thDelete" runat="server">
<input type="hidden" id="txtEntryToDelete" runat="server" />
<input type="button" id="btnDeleteAttachment" runat="server" value="Delete Attachment" OnServerClick="btnDeleteAttachment_Click" />
</td></tr></table>
<div id="tbodyAttachments" runat="server"></div>
<asp:HiddenField ID="uxHiddenField_IncidentNumber" runat="server" />
<asp:HiddenField ID="uxHiddenField_ProblemNumber" runat="server" />
<asp:HiddenField ID="uxHiddenField_ChangeNumber" runat="server" />
<asp:HiddenField ID="uxHiddenField_PurchaseNumber" runat="server" />
<asp:HiddenField ID="uxHiddenField_ServiceContractGuid" runat="server" />
<asp:HiddenField ID="uxHiddenField_ConfigurationItemGuid" runat="server" />
<asp:HiddenField ID="uxHiddenField_ReadOnly" runat="server" Value="false" />
