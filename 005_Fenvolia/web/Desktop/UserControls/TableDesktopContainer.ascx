<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.TableDesktopContainer" %>
<asp:UpdatePanel ID="uxupn_ContentContainer" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_MainContent" runat="server">
<asp:Panel ID="uxDiv_InnerArea" runat="server">
<asp:Panel ID="uxpn_Content" runat="server">
<img id="uximg_ProgressBar" runat="server" alt="" />
<iframe id="uxFrame_Content" runat="server" frameborder="0"></iframe></asp:Panel></asp:Panel></div>
<asp:Button ID="uxButton_FireConfigurationChanged" runat="server" Text="Fire Configuration Changed" OnClick="uxButton_FireConfigurationChanged_OnClick" style="display:none" />
