<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.Surveys" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Surveys" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Label ID="lblAddIncidentField" runat="server" />
<asp:Label ID="lblAddCustomerField" runat="server" />
<asp:Label ID="lblAddAssetField" runat="server" />
<a id="DeleteIncidents" runat="server"></a>
<a id="DeleteCustomers" runat="server"></a>
<asp:Label ID="lblTitle" runat="server" />
<asp:Button ID="btnSubmit" runat="server" Text="Submit" />
<a id="DeleteAssets" runat="server"></a>
<cs:cSupportDataGrid ID="viwQuestions" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SURVEY_QUESTIONS" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></cs:cSupportDataGrid>
<input type="button" id="btnDeleteQuestion" runat="server" value="Delete Question" />
<input type="button" id="btnDeleteSurvey" runat="server" value="Delete Survey" />
<cs:cSupportDataGrid ID="viwSurveys" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SURVEYS" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></cs:cSupportDataGrid>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewQuestions" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewSurveys" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="lblAddQuestions" runat="server" />
<a id="DeleteQuestions" runat="server"></a>
<asp:Label ID="lblAddSurvey" runat="server" />
<a id="DeleteSurveys" runat="server"></a>
</asp:Content>
