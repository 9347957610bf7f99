<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<fw:FenvoliaGridView ID="uxFenvoliaGridView_History" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="Identifier">
<Columns>
<asp:BoundField DataField="CreatedDate" HeaderText="Date" />
<asp:TemplateField HeaderText="Owner"><ItemTemplate><%# GetOwnerName((string)Eval("Owner.DisplayName"), (bool)Eval("Owner.IsNew")) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Entry"><ItemTemplate><a href="javascript:void(0);" onclick='<%# "cSupport.openWindow(\"" + ResolveUrl(GetHistoryNoteLink()) + Eval("HistoryType") + "&ID=" + Eval("Identifier") + "&Entity=" + (1 << (int)EntityType) + "\", 600, 450, null); return false;" %>'><%# Eval("Entry") %></a></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Time Worked"><ItemTemplate><%# ProcessTimeWorked((int)Eval("TimeWorked")) %></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSourceHistory" runat="server" TypeName="Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer" SelectMethod="Select" SelectCountMethod="SelectCount" EnablePaging="true" OnSelecting="uxObjectDataSourceHistory_Selecting" />
