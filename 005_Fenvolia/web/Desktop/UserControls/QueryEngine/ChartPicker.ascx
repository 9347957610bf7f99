<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.ChartPicker" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Panel ID="uxPanel_ChartSelector" runat="server" />
<telerik:RadComboBox ID="uxRadComboBox_Charts" runat="server" />
<telerik:RadTreeView ID="uxRadTreeView_Charts" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedChart" runat="server" />
<asp:Panel ID="uxPanel_ChartManager" runat="server" />
<asp:LinkButton ID="uxLinkButton_NewChart" runat="server" Text="New Chart" />
<div id="uxDiv_NewChart" runat="server"></div>
<div id="uxDiv_EditChart" runat="server"></div>
<div id="uxDiv_DesignerEditChart" runat="server"></div>
<div id="uxDiv_CopyChart" runat="server"></div>
<div id="uxDiv_DeleteChart" runat="server"></div>
