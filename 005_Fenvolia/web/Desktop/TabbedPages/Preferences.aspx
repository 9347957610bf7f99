<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Preferences" MasterPageFile="~/Desktop/MasterPages/Site.Master" Title="Preferences" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_CreateToolbar" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_Tabs" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_Views" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_Signature" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:PlaceHolder ID="uxPlaceHolder_TimeZoneSettings" runat="server" />
<asp:Label ID="uxLabel_DisplayTimeZone" runat="server" />
<asp:DropDownList ID="uxDropDownList_DisplayTimeZone" runat="server" />
<div id="uxDiv_Help" runat="server"></div>
<asp:Label ID="uxLabel_CurrentPassword" runat="server" />
<asp:TextBox ID="uxTextBox_CurrentPassword" runat="server" TextMode="Password" />
<asp:Label ID="uxLabel_NewPassword" runat="server" />
<asp:TextBox ID="uxTextBox_NewPassword" runat="server" TextMode="Password" />
<asp:Label ID="uxLabel_ConfirmPassword" runat="server" />
<asp:TextBox ID="uxTextBox_ConfirmPassword" runat="server" TextMode="Password" />
<asp:Label ID="uxLabel_DefaultDesktopTab" runat="server" />
<asp:DropDownList ID="uxDropDownList_DefaultDesktopTab" runat="server" />
<asp:Label ID="uxLabel_ToolbarMode" runat="server" />
<asp:DropDownList ID="uxDropDownList_ToolbarMode" runat="server" />
<asp:CheckBox ID="uxCheckBox_EnableTab" runat="server" Text="Enable Tab" />
<asp:PlaceHolder ID="uxPlaceHolder_ShowReportsTab" runat="server" />
<asp:CheckBox ID="uxCheckBox_ShowReportsTab" runat="server" Text="Show Reports Tab" />
<asp:PlaceHolder ID="uxPlaceHolder_ShowConfigTab" runat="server" />
<asp:CheckBox ID="uxCheckBox_ShowConfigTab" runat="server" Text="Show Config Tab" />
<asp:PlaceHolder ID="uxPlaceHolder_UseSilverlightCharts" runat="server" />
<asp:CheckBox ID="uxCheckBox_UseSilverlightCharts" runat="server" Text="Use Silverlight Charts" />
<asp:PlaceHolder ID="uxPlaceHolder_TimeZoneNote" runat="server" />
<asp:Label ID="uxLabel_CreateToolbarLocation" runat="server" />
<asp:DropDownList ID="uxDropDownList_CreateToolbarLocation" runat="server" />
<cs:Section ID="uxSection_InactiveToolbarItems" runat="server" />
<asp:ListBox ID="uxListBox_InactiveToolbarItems" runat="server" />
<cs:Section ID="uxSection_ActiveToolbarItems" runat="server" />
<asp:ListBox ID="uxListBox_ActiveToolbarItems" runat="server" />
<cs:Section ID="uxSection_ShortCutKeys" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_1024" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_1024" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_65536" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_65536" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_16384" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_16384" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_64" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_64" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_2" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_2" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_4223104" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_4223104" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_1" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_1" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_32768" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_32768" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_527888" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_527888" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_263944" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_263944" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_16" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_16" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_4096" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_4096" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_131972" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_131972" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_32" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_32" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_8192" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_8192" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_128" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_128" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_2111552" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_2111552" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_8446208" runat="server" />
<asp:TextBox ID="uxTextBox_ShortCutKey_8446208" runat="server" />
<asp:HiddenField ID="uxHiddenField_DesktopCreateToolbarSettings" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_Tabs" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<fw:FenvoliaGridView ID="uxGridView_Tabs" DataSourceID="uxObjectDataSource_Tabs" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Tabs" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Preferences" SelectMethod="uxObjectDataSource_Tabs_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Tabs_Selecting" />
<asp:Label ID="uxLabel_FavoriteViews" runat="server" />
<asp:ListBox ID="uxListBox_FavoriteViews" runat="server" />
<asp:Label ID="uxLabel_KeyboardTip" runat="server" />
<asp:Label ID="uxLabel_PageViewSize" runat="server" />
<asp:TextBox ID="uxTextBox_PageViewSize" runat="server" />
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:ImageButton ID="imgSpellBody" runat="server" />
<uc:FENVOLIAEditor ID="uxEditor_SignatureBlock" runat="server" />
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Content>
