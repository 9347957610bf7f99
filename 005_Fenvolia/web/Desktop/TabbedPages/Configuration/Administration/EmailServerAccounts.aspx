<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.EmailServerAccountsPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Email Server Accounts Page" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="PageViewEmail" runat="server"></telerik:RadPageView><telerik:RadPageView ID="PageViewRules" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="uxUpdatePanel_Accounts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_addAccount" runat="server" Text="add Account" />
<asp:LinkButton ID="uxLinkButton_deleteAccount" runat="server" OnClick="uxLinkButton_deleteAccount_Click" Text="delete Account" />
<fw:FenvoliaDataGrid ID="emailAccounts" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_Rules" runat="server" OnLoad="uxUpdatePanel_Rules_Load"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_addRule" runat="server" Text="add Rule" />
<asp:LinkButton ID="uxLinkButton_deleteRule" runat="server" OnClick="uxLinkButton_deleteRule_Click" Text="delete Rule" />
<fw:FenvoliaDataGrid ID="templatedRuleList" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<asp:Button ID="uxHiddenField_RuleUpdated" runat="server" OnClick="uxHiddenField_RuleUpdated_Click" Text="Hidden Field Rule Updated" />
</asp:Content>
