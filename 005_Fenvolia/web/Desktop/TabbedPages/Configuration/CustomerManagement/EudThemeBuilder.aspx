<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.EudThemeBuilder" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Eud Theme Builder</title>
<script type="text/javascript">
// The theme builder's File menu (EudThemeBuilder.aspx.cs): each action posts the page back through
// its own button. The builder runs in the end-user desktop designer's Theme Builder window (or a
// window the designer opened); after a save or a delete that designer lists the themes again.
function themeBuilderField(id) { return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]'); }
// Save... and Save and Close Window... ('false' or 'true').
function HandleSave(close) { themeBuilderField(close == 'true' ? 'uxButton_SaveAndClose' : 'uxButton_Save').click(); }
// Save as New Theme...: the new theme's name (the server refuses an empty or reserved name and
// anything but letters, digits, '-' and '_').
function HandleSaveAs(close) {
	var name = prompt('Name of the new theme:', '');
	if (name === null) { return; }
	themeBuilderField('uxHiddenField_NewThemeName').value = name;
	themeBuilderField(close == 'true' ? 'uxButton_SaveAsAndClose' : 'uxButton_SaveAs').click();
}
// Discard Changes...: the chosen theme is loaded again as it is stored.
function HandleDiscardChanges() {
	if (confirm('Discard the changes made to this theme?')) { themeBuilderField('uxButton_LoadTheme').click(); }
}
function HandleDelete() {
	if (confirm('Delete the selected theme?')) { themeBuilderField('uxButton_DeleteTheme').click(); }
}
// Close Window: the designer's window that holds the builder, or this window.
function CloseThemeBuilder() {
	var frame = window.frameElement;
	if (frame && frame.radWindow) { frame.radWindow.close(); }
	else if (frame) { frame.parentNode.style.display = 'none'; }
	else { window.close(); }
}
// After a save (the theme's name, and 'True' when the window is to close) or a delete (no
// arguments): the designer takes the theme and the closing in its hidden fields and lists the themes
// again (Update Themes), which shows the builder again unless it is to close.
function updateParentThemes(themeName, closeWindow) {
	var host = window.frameElement ? window.parent : window.opener, update = null;
	try { update = host && host.document.querySelector('[id$="_uxButton_UpdateThemes"]'); } catch (e) { }
	if (update) {
		host.document.querySelector('[id$="_uxHiddenField_SelectedThemeName"]').value = themeName || '';
		host.document.querySelector('[id$="_uxHiddenField_CloseWindow"]').value = closeWindow || '';
		update.click();
	}
	if (closeWindow == 'True' && !(update && window.frameElement)) { CloseThemeBuilder(); }
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxUpdatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<div id="uxToolbarContainer" runat="server"></div>
<div id="uxToolbar_Save" runat="server"></div>
<div id="uxToolbar_SaveAndClose" runat="server"></div>
<div id="uxToolbar_SaveSeparator" runat="server"></div>
<div id="uxToolbar_SaveAs" runat="server"></div>
<div id="uxToolbar_SaveAsAndClose" runat="server"></div>
<div id="uxToolbar_Separator2" runat="server"></div>
<div id="uxToolbar_DiscardChanges" runat="server"></div>
<div id="uxToolbar_DeleteSeparator" runat="server"></div>
<div id="uxToolbar_Delete" runat="server"></div>
<asp:UpdateProgress ID="UpdateProgress2" runat="server"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="uxUpdatePanel_Top" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_SaveThemeError" runat="server">
<asp:Label ID="uxLabel_SaveThemeError" runat="server" />
</asp:Panel>
<asp:Label ID="uxLabel_ExistingThemeName" runat="server" Text="Existing Theme Name:" />
<asp:DropDownList ID="uxDropDownList_ThemeName" runat="server" OnSelectedIndexChanged="uxDropDownList_ThemeName_SelectedIndexChanged" />
<asp:Button ID="uxButton_LoadTheme" runat="server" OnClick="uxButton_LoadTheme_Click" Text="Load Theme" />
<asp:UpdateProgress ID="uxUpdateProgress_ThemeBuilder" runat="server"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" OnClick="uxButton_SaveAndClose_Click" Text="Save And Close" />
<asp:Button ID="uxButton_DeleteTheme" runat="server" OnClick="uxButton_DeleteTheme_Click" Text="Delete Theme" />
<asp:Button ID="uxButton_SaveAs" runat="server" OnClick="uxButton_SaveAs_Click" Text="Save As" />
<asp:Button ID="uxButton_SaveAsAndClose" runat="server" OnClick="uxButton_SaveAsAndClose_Click" Text="Save As And Close" />
<asp:HiddenField ID="uxHiddenField_NewThemeName" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Label ID="uxLabel_BackgroundLabel" runat="server" Text="Background" />
<asp:UpdatePanel ID="uxUpdatePanel_BackgroundImage" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_IncludeBackground" runat="server" Text="Include Background:" />
<asp:CheckBox ID="uxCheckBox_IncludeBackground" runat="server" Text="Include Background" />
<asp:UpdatePanel ID="UpdatePanel_BackgroundName" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_BackgroundName" runat="server" />
<input type="file" id="uxFileInput_Background" runat="server" />
<asp:Label ID="uxLabel_LogoLabel" runat="server" Text="Logo" />
<asp:UpdatePanel ID="UpdatePanel_LogoImage" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_IncludeLogo" runat="server" Text="Include Logo:" />
<asp:CheckBox ID="uxCheckBox_IncludeLogo" runat="server" Text="Include Logo" />
<asp:UpdatePanel ID="UpdatePanel_LogoName" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_LogoName" runat="server" />
<input type="file" id="uxFileInput_Logo" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_Theme" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="Panel2" runat="server" />
<asp:LinkButton ID="uxLinkButton_ManageSingle" runat="server" OnClick="uxLinkButton_ManageSingle_Click" Text="Manage Single" />
<asp:LinkButton ID="uxLinkButton_ManageAll" runat="server" OnClick="uxLinkButton_ManageAll_Click" Text="Manage All" />
<asp:PlaceHolder ID="uxPlaceHolder_ManageStyle" runat="server">
<asp:Label ID="uxLabel_ManageStyles" runat="server" Text="Manage Styles:" />
<asp:DropDownList ID="uxDropDownList_ManageStyles" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_ManageStyles_SelectedIndexChanged"><asp:ListItem Value="Header">Header</asp:ListItem><asp:ListItem Value="Title">Title</asp:ListItem><asp:ListItem Value="Breadcrumb">Breadcrumb</asp:ListItem><asp:ListItem Value="Body">Body</asp:ListItem><asp:ListItem Value="NavigationSection">Navigation Section</asp:ListItem><asp:ListItem Value="NavigationLink">Navigation Link</asp:ListItem></asp:DropDownList></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Header" runat="server">
<asp:Label ID="uxLabel_HeaderHeight" runat="server" Text="Header Height:" />
<asp:TextBox ID="uxTextBox_HeaderHeight" runat="server" AutoPostBack="true" OnTextChanged="ValueChanged" />
<asp:Label ID="uxLabel_NavContentWidth" runat="server" Text="Navigation Content Width:" />
<asp:TextBox ID="uxTextBox_NavigationWidth" runat="server" AutoPostBack="true" OnTextChanged="ValueChanged" />
<asp:Label ID="uxLabel_HeaderBG" runat="server" Text="Header Background:" />
<telerik:RadColorPicker ID="uxRadColorPicker_HeaderBG" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_HeaderBG" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_HeaderLogoBG" runat="server" Text="Header Logo Background:" />
<telerik:RadColorPicker ID="uxRadColorPicker_HeaderLogoBG" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_HeaderLogoBG" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Title" runat="server">
<asp:Label ID="uxLabel_TitleFont" runat="server" Text="Title Font:" />
<telerik:RadColorPicker ID="uxRadColorPicker_TitleFont" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_TitleFont" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_TitleBackgroundFont" runat="server" Text="Title Background Font:" />
<telerik:RadColorPicker ID="uxRadColorPicker_TitleBackgroundFont" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_TitleBackgroundFont" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_TitleFontStyle" runat="server" Text="Title Font Style:" />
<asp:DropDownList ID="uxDropDownList_TitleFontStyle" runat="server"><asp:ListItem Value="Arial, Helvetica, sans-serif">Arial</asp:ListItem><asp:ListItem Value="Tahoma, Arial, Helvetica, sans-serif">Tahoma</asp:ListItem><asp:ListItem Value="Verdana, Arial, Helvetica, sans-serif">Verdana</asp:ListItem><asp:ListItem Value="Trebuchet MS, Arial, Helvetica, sans-serif">Trebuchet MS</asp:ListItem><asp:ListItem Value="Georgia, Times New Roman, serif">Georgia</asp:ListItem><asp:ListItem Value="Times New Roman, Times, serif">Times New Roman</asp:ListItem><asp:ListItem Value="Courier New, Courier, monospace">Courier New</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_TitleFontSize" runat="server" Text="Title Font Size:" />
<asp:DropDownList ID="uxDropDownList_TitleFontSize" runat="server"><asp:ListItem>8pt</asp:ListItem><asp:ListItem>9pt</asp:ListItem><asp:ListItem>10pt</asp:ListItem><asp:ListItem>11pt</asp:ListItem><asp:ListItem>12pt</asp:ListItem><asp:ListItem>14pt</asp:ListItem><asp:ListItem>16pt</asp:ListItem><asp:ListItem>18pt</asp:ListItem></asp:DropDownList></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Breadcrumb" runat="server">
<asp:Label ID="uxLabel_BreadcumbBG" runat="server" Text="Breadcrumb Background:" />
<telerik:RadColorPicker ID="uxRadColorPicker_BreadcrumbBG" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_BreadcrumbBG" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_BreadcrumbFont" runat="server" Text="Breadcrumb Font:" />
<telerik:RadColorPicker ID="uxRadColorPicker_BreadcrumbFont" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_BreadcrumbFont" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_BreadcrumbFontStyle" runat="server" Text="Breadcrumb Font Style:" />
<asp:DropDownList ID="uxDropDownList_BreadcrumbFontStyle" runat="server"><asp:ListItem Value="Arial, Helvetica, sans-serif">Arial</asp:ListItem><asp:ListItem Value="Tahoma, Arial, Helvetica, sans-serif">Tahoma</asp:ListItem><asp:ListItem Value="Verdana, Arial, Helvetica, sans-serif">Verdana</asp:ListItem><asp:ListItem Value="Trebuchet MS, Arial, Helvetica, sans-serif">Trebuchet MS</asp:ListItem><asp:ListItem Value="Georgia, Times New Roman, serif">Georgia</asp:ListItem><asp:ListItem Value="Times New Roman, Times, serif">Times New Roman</asp:ListItem><asp:ListItem Value="Courier New, Courier, monospace">Courier New</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_BreadcrumbFontSize" runat="server" Text="Breadcrumb Font Size:" />
<asp:DropDownList ID="uxDropDownList_BreadcrumbFontSize" runat="server"><asp:ListItem>8pt</asp:ListItem><asp:ListItem>9pt</asp:ListItem><asp:ListItem>10pt</asp:ListItem><asp:ListItem>11pt</asp:ListItem><asp:ListItem>12pt</asp:ListItem><asp:ListItem>14pt</asp:ListItem><asp:ListItem>16pt</asp:ListItem><asp:ListItem>18pt</asp:ListItem></asp:DropDownList></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_BreadcrumbBreaks" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_NavigationSection" runat="server">
<asp:Label ID="uxLabel_NavBG" runat="server" Text="Navigation Background:" />
<telerik:RadColorPicker ID="uxRadColorPicker_NavBG" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_NavBG" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_NavContentBG" runat="server" Text="Navigation Content Background:" />
<telerik:RadColorPicker ID="uxRadColorPicker_NavContentBG" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_NavContentBG" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_NavigationLink" runat="server">
<asp:Label ID="uxLabel_NavContentHeaderFont" runat="server" Text="Navigation Content Header Font:" />
<telerik:RadColorPicker ID="uxRadColorPicker_NavContentHeaderFont" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_NavContentHeaderFont" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_NavContentHeaderFontStyle" runat="server" Text="Navigation Content Header Font Style:" />
<asp:DropDownList ID="uxDropDownList_NavContentHeaderFontStyle" runat="server"><asp:ListItem Value="Arial, Helvetica, sans-serif">Arial</asp:ListItem><asp:ListItem Value="Tahoma, Arial, Helvetica, sans-serif">Tahoma</asp:ListItem><asp:ListItem Value="Verdana, Arial, Helvetica, sans-serif">Verdana</asp:ListItem><asp:ListItem Value="Trebuchet MS, Arial, Helvetica, sans-serif">Trebuchet MS</asp:ListItem><asp:ListItem Value="Georgia, Times New Roman, serif">Georgia</asp:ListItem><asp:ListItem Value="Times New Roman, Times, serif">Times New Roman</asp:ListItem><asp:ListItem Value="Courier New, Courier, monospace">Courier New</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_NavContentHeaderFontSize" runat="server" Text="Navigation Content Header Font Size:" />
<asp:DropDownList ID="uxDropDownList_NavContentHeaderFontSize" runat="server"><asp:ListItem>8pt</asp:ListItem><asp:ListItem>9pt</asp:ListItem><asp:ListItem>10pt</asp:ListItem><asp:ListItem>11pt</asp:ListItem><asp:ListItem>12pt</asp:ListItem><asp:ListItem>14pt</asp:ListItem><asp:ListItem>16pt</asp:ListItem><asp:ListItem>18pt</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_NavContentFont" runat="server" Text="Navigation Content Font:" />
<telerik:RadColorPicker ID="uxRadColorPicker_NavContentFont" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_NavContentFont" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_NavContentFontStyle" runat="server" Text="Navigation Content Font Style:" />
<asp:DropDownList ID="uxDropDownList_NavContentFontStyle" runat="server"><asp:ListItem Value="Arial, Helvetica, sans-serif">Arial</asp:ListItem><asp:ListItem Value="Tahoma, Arial, Helvetica, sans-serif">Tahoma</asp:ListItem><asp:ListItem Value="Verdana, Arial, Helvetica, sans-serif">Verdana</asp:ListItem><asp:ListItem Value="Trebuchet MS, Arial, Helvetica, sans-serif">Trebuchet MS</asp:ListItem><asp:ListItem Value="Georgia, Times New Roman, serif">Georgia</asp:ListItem><asp:ListItem Value="Times New Roman, Times, serif">Times New Roman</asp:ListItem><asp:ListItem Value="Courier New, Courier, monospace">Courier New</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_NavContentFontSize" runat="server" Text="Navigation Content Font Size:" />
<asp:DropDownList ID="uxDropDownList_NavContentFontSize" runat="server"><asp:ListItem>8pt</asp:ListItem><asp:ListItem>9pt</asp:ListItem><asp:ListItem>10pt</asp:ListItem><asp:ListItem>11pt</asp:ListItem><asp:ListItem>12pt</asp:ListItem><asp:ListItem>14pt</asp:ListItem><asp:ListItem>16pt</asp:ListItem><asp:ListItem>18pt</asp:ListItem></asp:DropDownList></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Body" runat="server">
<asp:Label ID="uxLabel_BodyBG" runat="server" Text="Body Background:" />
<telerik:RadColorPicker ID="uxRadColorPicker_BodyBG" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_BodyBG" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_BodyFont" runat="server" Text="Body Font:" />
<telerik:RadColorPicker ID="uxRadColorPicker_BodyFont" runat="server" AutoPostBack="true" OnColorChanged="ColorChanged" />
<asp:TextBox ID="uxTextBox_BodyFont" runat="server" AutoPostBack="true" OnTextChanged="ColorChanged" />
<asp:Label ID="uxLabel_BodyFontStyle" runat="server" Text="Body Font Style:" />
<asp:DropDownList ID="uxDropDownList_BodyFontStyle" runat="server"><asp:ListItem Value="Arial, Helvetica, sans-serif">Arial</asp:ListItem><asp:ListItem Value="Tahoma, Arial, Helvetica, sans-serif">Tahoma</asp:ListItem><asp:ListItem Value="Verdana, Arial, Helvetica, sans-serif">Verdana</asp:ListItem><asp:ListItem Value="Trebuchet MS, Arial, Helvetica, sans-serif">Trebuchet MS</asp:ListItem><asp:ListItem Value="Georgia, Times New Roman, serif">Georgia</asp:ListItem><asp:ListItem Value="Times New Roman, Times, serif">Times New Roman</asp:ListItem><asp:ListItem Value="Courier New, Courier, monospace">Courier New</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_BodyFontSize" runat="server" Text="Body Font Size:" />
<asp:DropDownList ID="uxDropDownList_BodyFontSize" runat="server"><asp:ListItem>8pt</asp:ListItem><asp:ListItem>9pt</asp:ListItem><asp:ListItem>10pt</asp:ListItem><asp:ListItem>11pt</asp:ListItem><asp:ListItem>12pt</asp:ListItem><asp:ListItem>14pt</asp:ListItem><asp:ListItem>16pt</asp:ListItem><asp:ListItem>18pt</asp:ListItem></asp:DropDownList></asp:PlaceHolder>
<asp:Label ID="uxLabel_NavigationLayout" runat="server" Text="Navigation Layout:" />
<asp:RadioButtonList ID="uxRadioButtonList_NavigationLayout" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_NavigationLayout_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Left</asp:ListItem><asp:ListItem Value="1">Top</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="Panel3" runat="server" />
<div id="uxEndUserDesktopTheme_left" runat="server">
<div id="uxEndUserDesktopTheme_header_left" runat="server">
<div id="uxEndUserDesktopTheme_header_container_left" runat="server">
<asp:Image ID="uxEndUserDesktopTheme_header_background_left" runat="server" />
<a id="uxEndUserDesktopTheme_header_logo_background_left" runat="server">
<asp:Image ID="uxEndUserDesktopTheme_company_logo_left" runat="server" />
</a>
</div>
</div>
<div id="uxEndUserDesktopTheme_title_background_left" runat="server">
<div id="uxEndUserDesktopTheme_title_left" runat="server"></div>
</div>
<div id="uxEudUserDesktopTheme_breadcrumb_left" runat="server"></div>
<div id="uxEndUserDesktopTheme_navigation_left" runat="server">
<div id="uxEndUserDesktopTheme_navigation_content1" runat="server">
<div id="uxEudUserDesktopTheme_navigation_content_header1" runat="server"></div>
</div>
<div id="uxEndUserDesktopTheme_navigation_content2" runat="server">
<div id="uxEudUserDesktopTheme_navigation_content_header2" runat="server"></div>
</div>
</div>
<div id="uxEndUserDesktopTheme_body_left" runat="server"></div>
</div>
<div id="uxEndUserDesktopTheme_top" runat="server">
<div id="uxEndUserDesktopTheme_header_top" runat="server">
<div id="uxEndUserDesktopTheme_header_container_top" runat="server">
<asp:Image ID="uxEndUserDesktopTheme_header_background_top" runat="server" />
</div>
</div>
<div id="uxEndUserDesktopTheme_navigation_container_top" runat="server">
<a id="uxEndUserDesktopTheme_header_logo_background_top" runat="server">
<asp:Image ID="uxEndUserDesktopTheme_company_logo_top" runat="server" />
</a>
<div id="uxEndUserDesktopTheme_navigation_top" runat="server">
<div id="uxEndUserDesktopTheme_navigation_dropdown_top" runat="server"></div>
</div>
</div>
<div id="uxEndUserDesktopTheme_title_background_top" runat="server">
<div id="uxEndUserDesktopTheme_title_top" runat="server"></div>
</div>
<div id="uxEudUserDesktopTheme_breadcrumb_top" runat="server"></div>
<div id="uxEndUserDesktopTheme_body_top" runat="server"></div>
</div>
<asp:TextBox ID="EudUrl" runat="server" />
</form>
</body>
</html>
