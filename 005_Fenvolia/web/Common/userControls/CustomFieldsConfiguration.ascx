<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Incidents" Value="Incident" /><telerik:RadTab Text="Problems" Value="Problem" /><telerik:RadTab Text="Changes" Value="Change" /><telerik:RadTab Text="Customers" Value="Customer" /><telerik:RadTab Text="Companies" Value="Company" /><telerik:RadTab Text="Assets" Value="Asset" /><telerik:RadTab Text="Purchases" Value="Purchase" /><telerik:RadTab Text="Service Contracts" Value="ServiceContract" /><telerik:RadTab Text="CMDB" Value="CMDB" /><telerik:RadTab Text="Knowledge" Value="KnowledgeEntry" /><telerik:RadTab Text="Advanced" Value="Advanced" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewIncident" runat="server">
<asp:Label ID="lblAddIncidentField" runat="server"><a href="javascript:CustomFieldsConfiguration.incident();">Add</a></asp:Label>
<a id="delIncidentCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('Incident');">Delete</a>
<fw:FenvoliaDataGrid ID="viwIncidentCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.incident"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewProblem" runat="server">
<asp:Label ID="Label1" runat="server"><a href="javascript:CustomFieldsConfiguration.problem();">Add</a></asp:Label>
<a id="delProblemCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('Problem');">Delete</a>
<fw:FenvoliaDataGrid ID="viwProblemCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.problem"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewChange" runat="server">
<asp:Label ID="Label2" runat="server"><a href="javascript:CustomFieldsConfiguration.change();">Add</a></asp:Label>
<a id="A1" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('Change');">Delete</a>
<fw:FenvoliaDataGrid ID="viwChangeCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.change"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewCustomer" runat="server">
<asp:Label ID="lblAddCustomerField" runat="server"><a href="javascript:CustomFieldsConfiguration.customer();">Add</a></asp:Label>
<a id="delCustomerCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('Customer');">Delete</a>
<fw:FenvoliaDataGrid ID="viwCustomerCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.customer"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewCompany" runat="server">
<asp:Label ID="lblAddCompanyField" runat="server"><a href="javascript:CustomFieldsConfiguration.company();">Add</a></asp:Label>
<a id="delCompanyCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('Company');">Delete</a>
<fw:FenvoliaDataGrid ID="viwCompanyCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.company"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAsset" runat="server">
<asp:Label ID="lblAddAssetField" runat="server"><a href="javascript:CustomFieldsConfiguration.asset();">Add</a></asp:Label>
<a id="delAssetCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('Asset');">Delete</a>
<fw:FenvoliaDataGrid ID="viwAssetCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.asset"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewPurchase" runat="server">
<asp:Label ID="uxLabel_PurchaseCustomFields" runat="server"><a href="javascript:CustomFieldsConfiguration.purchase();">Add</a></asp:Label>
<a id="delPurchaseCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('Purchase');">Delete</a>
<fw:FenvoliaDataGrid ID="viwPurchaseCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.purchase"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewServiceContract" runat="server">
<asp:Label ID="uxLabel_ServiceContractCustomFields" runat="server"><a href="javascript:CustomFieldsConfiguration.serviceContract();">Add</a></asp:Label>
<a id="delServiceContractCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('ServiceContract');">Delete</a>
<fw:FenvoliaDataGrid ID="viwServiceContractCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.serviceContract"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewCMDB" runat="server">
<asp:Label ID="uxLabel_CMDBCustomFields" runat="server"><a href="javascript:CustomFieldsConfiguration.cmdb();">Add</a></asp:Label>
<a id="delCMDBCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('CMDB');">Delete</a>
<fw:FenvoliaDataGrid ID="viwCMDBCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.cmdb"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewKnowledgeEntry" runat="server">
<asp:Label ID="uxLabel_KnowledgeEntryCustomFields" runat="server"><a href="javascript:CustomFieldsConfiguration.knowledgeEntry();">Add</a></asp:Label>
<a id="delKnowledgeEntryCustomFields" runat="server" href="javascript:CustomFieldsConfiguration.deleteFields('KnowledgeEntry');">Delete</a>
<fw:FenvoliaDataGrid ID="viwKnowledgeEntryCustomFields" runat="server" ViewKey="CUSTOM_FIELDS" RowClick="CustomFieldsConfiguration.knowledgeEntry"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAdvanced" runat="server">
<asp:RadioButtonList ID="rbForceDatePicker" runat="server"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1">No</asp:ListItem></asp:RadioButtonList>
<asp:Button ID="btnSubmit" runat="server" OnClick="btnSubmit_Click" Text="Submit" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:Button ID="btnPerformIncidentDelete" runat="server" style="display:none" Text="Perform Incident Delete" OnClick="btnPerformIncidentDelete_ServerClick" />
<asp:Button ID="btnPerformCustomerDelete" runat="server" style="display:none" Text="Perform Customer Delete" OnClick="btnPerformCustomerDelete_ServerClick" />
<asp:Button ID="btnPerformCompanyDelete" runat="server" style="display:none" Text="Perform Company Delete" OnClick="btnPerformCompanyDelete_ServerClick" />
<asp:Button ID="btnPerformAssetDelete" runat="server" style="display:none" Text="Perform Asset Delete" OnClick="btnPerformAssetDelete_ServerClick" />
<asp:Button ID="btnPerformProblemDelete" runat="server" style="display:none" Text="Perform Problem Delete" OnClick="btnPerformProblemDelete_ServerClick" />
<asp:Button ID="btnPerformChangeDelete" runat="server" style="display:none" Text="Perform Change Delete" OnClick="btnPerformChangeDelete_ServerClick" />
<asp:Button ID="btnPerformPurchaseDelete" runat="server" style="display:none" Text="Perform Purchase Delete" OnClick="btnPerformPurchaseDelete_ServerClick" />
<asp:Button ID="btnPerformServiceContractDelete" runat="server" style="display:none" Text="Perform Service Contract Delete" OnClick="btnPerformServiceContractDelete_ServerClick" />
<asp:Button ID="btnPerformCMDBDelete" runat="server" style="display:none" Text="Perform CMDBDelete" OnClick="btnPerformCMDBDelete_ServerClick" />
<asp:Button ID="btnPerformKnowledgeEntryDelete" runat="server" style="display:none" Text="Perform Knowledge Entry Delete" OnClick="btnPerformKnowledgeEntryDelete_ServerClick" />
