<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.EmailServerAccountsPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Email Server Accounts Page" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Email Accounts" PageViewID="PageViewEmail" /><telerik:RadTab Text="Rules" PageViewID="PageViewRules" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server">
<telerik:RadPageView ID="PageViewEmail" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Accounts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_addAccount" runat="server" Text="add Account" OnClientClick="openEmailAccount(0); return false;" />
<asp:LinkButton ID="uxLinkButton_deleteAccount" runat="server" OnClick="uxLinkButton_deleteAccount_Click" Text="delete Account" />
<fw:FenvoliaDataGrid ID="emailAccounts" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="EMAIL_ACCOUNTS" RowClick="openEmailAccount" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView>
<telerik:RadPageView ID="PageViewRules" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Rules" runat="server" OnLoad="uxUpdatePanel_Rules_Load"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_addRule" runat="server" Text="add Rule" OnClientClick="openEmailRule(0); return false;" />
<asp:LinkButton ID="uxLinkButton_deleteRule" runat="server" OnClick="uxLinkButton_deleteRule_Click" Text="delete Rule" />
<fw:FenvoliaDataGrid ID="templatedRuleList" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="EMAIL_RULES" RowClick="openEmailRule" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:Button ID="uxHiddenField_RuleUpdated" runat="server" OnClick="uxHiddenField_RuleUpdated_Click" Text="Hidden Field Rule Updated" />
<script type="text/javascript">
// An account opens in its page (0: a new one); a rule in the rule dialog, which reloads this page once saved.
function openEmailAccount(id) { document.location.href = 'EmailServerAccount.aspx?menuid=email' + (id ? '&ID=' + encodeURIComponent(id) : ''); }
function openEmailRule(id) { cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/EditEmailRule.aspx?ID=' + encodeURIComponent(id), 700, 600, null); }
</script>
</asp:Content>
