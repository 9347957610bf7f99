<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<fw:FenvoliaGridView ID="uxFenvoliaGridView_History" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSourceHistory" runat="server" TypeName="Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer" SelectMethod="Select" SelectCountMethod="SelectCount" EnablePaging="true" OnSelecting="uxObjectDataSourceHistory_Selecting" />
