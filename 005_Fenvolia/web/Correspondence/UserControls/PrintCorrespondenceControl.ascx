<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CorrespondencePages.UserControls.Print" AutoEventWireup="false" %>
<asp:Label ID="lblFrom" runat="server" />
<asp:Literal ID="txtFrom" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Literal ID="txtDate" runat="server" />
<asp:Label ID="lblTo" runat="server" />
<asp:Literal ID="txtTo" runat="server" />
<asp:Label ID="lblTime" runat="server" />
<asp:Literal ID="txtTime" runat="server" />
<asp:Label ID="lblCC" runat="server" />
<asp:Literal ID="txtCC" runat="server" />
<asp:Label ID="lblPriority" runat="server" />
<asp:Label ID="lblBCC" runat="server" />
<asp:Literal ID="txtBCC" runat="server" />
<asp:Label ID="lblSubject" runat="server" />
<asp:Literal ID="txtPriority" runat="server" />
<asp:Literal ID="txtSubject" runat="server" />
<asp:Literal ID="txtMailBody" runat="server" />
