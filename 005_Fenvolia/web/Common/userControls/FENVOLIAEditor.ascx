<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<div id="divEditorBorder" runat="server"></div>
<asp:UpdatePanel ID="uxUpdatePanel_RadEditor" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<iframe id="RadEditor2_contentIframe" runat="server" frameborder="0"></iframe>
<telerik:RadEditor ID="RadEditor2" runat="server" OnLoad="OnEditorLoad" OnClientLoad="FenvoliaEditorLoad" />
