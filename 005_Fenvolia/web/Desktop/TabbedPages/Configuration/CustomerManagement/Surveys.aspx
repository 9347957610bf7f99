<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.Surveys" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Surveys" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Label ID="lblAddIncidentField" runat="server" Text="Add Incident Field" />
<asp:Label ID="lblAddCustomerField" runat="server" Text="Add Customer Field" />
<asp:Label ID="lblAddAssetField" runat="server" Text="Add Asset Field" />
<a id="DeleteIncidents" runat="server"></a>
<a id="DeleteCustomers" runat="server"></a>
<asp:Label ID="lblTitle" runat="server" Text="Surveys" />
<asp:Button ID="btnSubmit" runat="server" Text="Submit" />
<a id="DeleteAssets" runat="server"></a>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Questions" PageViewID="uxPageViewQuestions" /><telerik:RadTab Text="Surveys" PageViewID="uxPageViewSurveys" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewQuestions" runat="server">
<asp:Label ID="lblAddQuestions" runat="server"><a href="javascript:openSurveyQuestion(0)">add Question</a></asp:Label>
<a id="DeleteQuestions" runat="server"></a>
<cs:cSupportDataGrid ID="viwQuestions" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SURVEY_QUESTIONS" RowClick="openSurveyQuestion" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></cs:cSupportDataGrid>
<input type="button" id="btnDeleteQuestion" runat="server" value="Delete Question" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewSurveys" runat="server">
<asp:Label ID="lblAddSurvey" runat="server"><a href="javascript:openSurvey(0)">add Survey</a></asp:Label>
<a id="DeleteSurveys" runat="server"></a>
<cs:cSupportDataGrid ID="viwSurveys" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SURVEYS" RowClick="openSurvey" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></cs:cSupportDataGrid>
<input type="button" id="btnDeleteSurvey" runat="server" value="Delete Survey" />
</telerik:RadPageView></telerik:RadMultiPage>
<script type="text/javascript">
// A question or survey opens in its dialog (0: a new one, which the dialogs take as no ID), which reloads this page once saved.
function openSurveyQuestion(id) { cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/EditSurveyQuestion.aspx' + (id ? '?ID=' + encodeURIComponent(id) : ''), 600, 500, null); }
function openSurvey(id) { cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/editsurvey.aspx' + (id ? '?ID=' + encodeURIComponent(id) : ''), 800, 600, null); }
</script>
</asp:Content>
