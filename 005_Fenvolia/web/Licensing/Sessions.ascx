<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Licensing.Sessions" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<asp:Label ID="lblSessions" runat="server" />
<asp:ImageButton ID="imgRefresh" runat="server" AlternateText="Refresh" />
<a id="idDelete" runat="server" href="javascript:deleteSessions();">Delete</a>
<asp:PlaceHolder ID="uxPlaceHolder_CurrentUtcDateTime" runat="server" Visible="false">
<asp:Label ID="uxLabel_CurrentUtcDateTime" runat="server" /></asp:PlaceHolder>
<div id="idViewFrame" runat="server" style="overflow:auto;">
<cs:cSupportDataGrid ID="viwActiveSessions" runat="server" AutoGenerateColumns="false" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SESSIONS">
<Columns>
	<fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" />
</Columns>
</cs:cSupportDataGrid>
</div>
<input type="button" id="btnPerformDelete" runat="server" OnServerClick="btnPerformDelete_ServerClick" value="Perform Delete" style="display:none" />
