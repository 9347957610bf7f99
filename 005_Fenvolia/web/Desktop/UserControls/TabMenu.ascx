<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.TabMenu" %>
<%@ Register Src="~/Common/userControls/SelectCustomerDialog.ascx" TagPrefix="uc" TagName="SelectCustomerDialog" %>
<%@ Register Src="~/Desktop/UserControls/DesktopCreateToolbar.ascx" TagPrefix="uc" TagName="DesktopCreateToolbar" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<uc:SelectCustomerDialog ID="uxSelectCustomerDialog" runat="server" OnCustomerSelectionCompleted="uxSelectCustomerDialog_CustomerSelectionCompleted" />
<a id="uxLink_Action" runat="server"></a>
<asp:PlaceHolder ID="uxPlaceHolder_DesktopCreateToolbar_Left" runat="server" />
<uc:DesktopCreateToolbar ID="uxDesktopCreateToolbar_Left" runat="server" />
<div id="uxUl_Tabs" runat="server"></div>
<div id="uxDiv_ContextMenus" runat="server"></div>
<asp:PlaceHolder ID="uxPlaceHolder_DesktopCreateToolbar_Right" runat="server" />
<uc:DesktopCreateToolbar ID="uxDesktopCreateToolbar_Right" runat="server" />
<telerik:RadContextMenu ID="uxRadContextMenu_BigMenu" runat="server" />
<asp:HiddenField ID="uxHiddenField_MenuAction" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewTabName" runat="server" />
<asp:HiddenField ID="uxHiddenField_SharedTab" runat="server" />
<asp:Button ID="uxButton_SelectServices" runat="server" OnClick="uxButton_SelectServices_Click" Text="Select Services" />
