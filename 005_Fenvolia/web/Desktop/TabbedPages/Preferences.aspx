<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Preferences" MasterPageFile="~/Desktop/MasterPages/Site.Master" Title="Preferences" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" Selected="true" /><telerik:RadTab Text="Create Toolbar" /><telerik:RadTab Text="Tabs" /><telerik:RadTab Text="Views" /><telerik:RadTab Text="Signature" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0">
<telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_TimeZoneSettings" runat="server"><asp:Label ID="uxLabel_DisplayTimeZone" runat="server" Text="Display Time Zone:" />
<asp:DropDownList ID="uxDropDownList_DisplayTimeZone" runat="server" /></asp:PlaceHolder>
<div id="uxDiv_Help" runat="server"></div>
<asp:Label ID="uxLabel_CurrentPassword" runat="server" Text="Current Password:" />
<asp:TextBox ID="uxTextBox_CurrentPassword" runat="server" TextMode="Password" />
<asp:Label ID="uxLabel_NewPassword" runat="server" Text="New Password:" />
<asp:TextBox ID="uxTextBox_NewPassword" runat="server" TextMode="Password" />
<asp:Label ID="uxLabel_ConfirmPassword" runat="server" Text="Confirm Password:" />
<asp:TextBox ID="uxTextBox_ConfirmPassword" runat="server" TextMode="Password" />
<asp:Label ID="uxLabel_DefaultDesktopTab" runat="server" Text="Default Desktop Tab:" />
<asp:DropDownList ID="uxDropDownList_DefaultDesktopTab" runat="server" />
<asp:Label ID="uxLabel_ToolbarMode" runat="server" Text="Toolbar Mode:" />
<asp:DropDownList ID="uxDropDownList_ToolbarMode" runat="server" />
<asp:CheckBox ID="uxCheckBox_EnableTab" runat="server" Text="Enable Tab" />
<asp:PlaceHolder ID="uxPlaceHolder_ShowReportsTab" runat="server"><asp:CheckBox ID="uxCheckBox_ShowReportsTab" runat="server" Text="Show Reports Tab" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ShowConfigTab" runat="server"><asp:CheckBox ID="uxCheckBox_ShowConfigTab" runat="server" Text="Show Config Tab" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_UseSilverlightCharts" runat="server"><asp:CheckBox ID="uxCheckBox_UseSilverlightCharts" runat="server" Text="Use Silverlight Charts" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_TimeZoneNote" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageView_CreateToolbar" runat="server">
<asp:Label ID="uxLabel_CreateToolbarLocation" runat="server" Text="Create Toolbar Location:" />
<asp:DropDownList ID="uxDropDownList_CreateToolbarLocation" runat="server"><asp:ListItem Value="0">Left</asp:ListItem><asp:ListItem Value="1" Selected="True">Above</asp:ListItem><asp:ListItem Value="2">Right</asp:ListItem></asp:DropDownList>
<cs:Section ID="uxSection_InactiveToolbarItems" runat="server" TitleText="Inactive Toolbar Items"><asp:ListBox ID="uxListBox_InactiveToolbarItems" runat="server" SelectionMode="Multiple" Rows="10"><asp:ListItem Value="16">Incident</asp:ListItem><asp:ListItem Value="32">Problem</asp:ListItem><asp:ListItem Value="64">Change</asp:ListItem><asp:ListItem Value="128">Purchase</asp:ListItem><asp:ListItem Value="1">Customer</asp:ListItem><asp:ListItem Value="2">Company</asp:ListItem><asp:ListItem Value="1024">Asset</asp:ListItem><asp:ListItem Value="8192">Product</asp:ListItem><asp:ListItem Value="4096">Knowledge Entry</asp:ListItem><asp:ListItem Value="16384">Asset Wizard</asp:ListItem><asp:ListItem Value="32768">Dynamic Asset Scan</asp:ListItem><asp:ListItem Value="65536">Asset Scan Comparison</asp:ListItem><asp:ListItem Value="131972">License Profile</asp:ListItem><asp:ListItem Value="263944">Headline</asp:ListItem><asp:ListItem Value="527888">FAQ</asp:ListItem><asp:ListItem Value="2111552">Service Contract</asp:ListItem><asp:ListItem Value="4223104">Configuration Item</asp:ListItem><asp:ListItem Value="8446208">Service Request</asp:ListItem></asp:ListBox></cs:Section>
<input type="button" value="Add &gt;" onclick="Preferences.addToolbarItems();" /> <input type="button" value="&lt; Remove" onclick="Preferences.removeToolbarItems();" />
<cs:Section ID="uxSection_ActiveToolbarItems" runat="server" TitleText="Active Toolbar Items"><asp:ListBox ID="uxListBox_ActiveToolbarItems" runat="server" SelectionMode="Multiple" Rows="10" /></cs:Section>
<cs:Section ID="uxSection_ShortCutKeys" runat="server" TitleText="Shortcut Keys">
<asp:Label ID="uxLabel_ShortCutKey_1024" runat="server" Text="Asset:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_1024" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_65536" runat="server" Text="Asset Scan Comparison:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_65536" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_16384" runat="server" Text="Asset Wizard:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_16384" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_64" runat="server" Text="Change:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_64" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_2" runat="server" Text="Company:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_2" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_4223104" runat="server" Text="Configuration Item:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_4223104" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_1" runat="server" Text="Customer:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_1" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_32768" runat="server" Text="Dynamic Asset Scan:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_32768" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_527888" runat="server" Text="FAQ:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_527888" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_263944" runat="server" Text="Headline:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_263944" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_16" runat="server" Text="Incident:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_16" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_4096" runat="server" Text="Knowledge Entry:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_4096" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_131972" runat="server" Text="License Profile:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_131972" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_32" runat="server" Text="Problem:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_32" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_8192" runat="server" Text="Product:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_8192" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_128" runat="server" Text="Purchase:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_128" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_2111552" runat="server" Text="Service Contract:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_2111552" runat="server" />
<asp:Label ID="uxLabel_ShortCutKey_8446208" runat="server" Text="Service Request:" />
<asp:TextBox ID="uxTextBox_ShortCutKey_8446208" runat="server" />
</cs:Section>
<asp:HiddenField ID="uxHiddenField_DesktopCreateToolbarSettings" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageView_Tabs" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Tabs" runat="server"><ContentTemplate>
<fw:FenvoliaGridView ID="uxGridView_Tabs" DataSourceID="uxObjectDataSource_Tabs" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Tabs" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Preferences" SelectMethod="uxObjectDataSource_Tabs_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Tabs_Selecting" />
</ContentTemplate></asp:UpdatePanel>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageView_Views" runat="server">
<asp:Label ID="uxLabel_FavoriteViews" runat="server" Text="Favorite Views:" />
<asp:ListBox ID="uxListBox_FavoriteViews" runat="server" SelectionMode="Multiple" />
<asp:Label ID="uxLabel_KeyboardTip" runat="server" Text="Tip: hold down Ctrl to select more than one view." />
<asp:Label ID="uxLabel_PageViewSize" runat="server" Text="Page View Size:" />
<asp:TextBox ID="uxTextBox_PageViewSize" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageView_Signature" runat="server">
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:ImageButton ID="imgSpellBody" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_SignatureBlock');" />
<uc:FENVOLIAEditor ID="uxEditor_SignatureBlock" runat="server" />
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" OnClientClick="return Preferences.saveToolbarSettings();" Text="Submit" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<script type="text/javascript">
// The create toolbar's lists: Add moves the chosen entries to the toolbar (leaving them disabled
// among the available ones), Remove gives them back; Submit writes the toolbar as
// "entity|shortcut key:" for each entry, in order, into the field the save reads.
var Preferences = {
	list: function (id) { return document.querySelector('[id$="' + id + '"]'); },
	addToolbarItems: function () {
		var from = this.list('uxListBox_InactiveToolbarItems'), to = this.list('uxListBox_ActiveToolbarItems');
		for (var i = 0; i < from.options.length; i++) {
			var o = from.options[i];
			if (o.selected && !o.disabled) { to.options.add(new Option(o.text, o.value)); o.disabled = true; o.selected = false; }
		}
	},
	removeToolbarItems: function () {
		var from = this.list('uxListBox_InactiveToolbarItems'), to = this.list('uxListBox_ActiveToolbarItems');
		for (var i = to.options.length - 1; i >= 0; i--) {
			var o = to.options[i];
			if (!o.selected) { continue; }
			for (var j = 0; j < from.options.length; j++) { if (from.options[j].value == o.value) { from.options[j].disabled = false; } }
			to.remove(i);
		}
	},
	saveToolbarSettings: function () {
		var to = this.list('uxListBox_ActiveToolbarItems'), value = '';
		for (var i = 0; i < to.options.length; i++) {
			var key = this.list('uxTextBox_ShortCutKey_' + to.options[i].value);
			value += to.options[i].value + '|' + (key ? key.value : '') + ':';
			to.options[i].selected = false;
		}
		this.list('uxHiddenField_DesktopCreateToolbarSettings').value = value;
		return true;
	}
};
</script>
</asp:Content>
