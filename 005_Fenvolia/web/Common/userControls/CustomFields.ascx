<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomFields" AutoEventWireup="false" %>
<asp:Button ID="btnTest" runat="server" Text="Test" style="display:none" />
<input type="hidden" id="txtType" runat="server" />
<div id="customFieldsDivContent" runat="server">
<asp:Table ID="tblCustomFields" runat="server" /></div>
