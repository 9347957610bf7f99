<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Alerts.AlertViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_Dashboards" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Add" runat="server"><asp:HyperLink ID="uxHyperLink_AddAlert" runat="server" Text="Add Alert" NavigateUrl="javascript:AlertViewer.openAlert();" /></asp:Panel>
<asp:Panel ID="uxPanel_Acknowledge" runat="server" />
<asp:LinkButton ID="uxLinkButton_AcknowledgeAlert" runat="server" OnClick="uxLinkButton_AcknowledgeAlert_Click" Text="Acknowledge Alert" />
<asp:Panel ID="uxPanel_Reinstate" runat="server" />
<asp:LinkButton ID="uxLinkButton_ReinstateAlert" runat="server" OnClick="uxLinkButton_ReinstateAlert_Click" Text="Reinstate Alert" />
<asp:LinkButton ID="uxLinkButton_DeleteAlert" runat="server" OnClick="uxLinkButton_DeleteAlert_Click" Text="Delete Alert" />
<asp:ImageButton ID="uxImageButtonHelp" runat="server" />
<fw:FenvoliaGridView ID="uxGridView_Alerts" DataSourceID="uxObjectDataSource_Alerts" DataKeyNames="Identifier" runat="server" OnDataBound="uxGridView_Alerts_DataBound" OnRowDataBound="uxGridView_Alerts_RowDataBound" OnRowUpdating="uxGridView_Alerts_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_Alerts" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Alerts.AlertViewer" SelectMethod="uxObjectDataSource_Alerts_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Alerts_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Alerts_Update" runat="server" OnSelected="uxObjectDataSource_Alerts_Selected" OnSelecting="uxObjectDataSource_Alerts_Selecting" />
<asp:Panel ID="uxPanel_ColorKey" runat="server" />
