<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server"><telerik:RadPageView ID="uxPageViewImpact" runat="server"></telerik:RadPageView><telerik:RadPageView ID="RadPageViewUrgency" runat="server"></telerik:RadPageView><telerik:RadPageView ID="RadPageViewMappins" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="uxUpdatePanel_Impact" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddImpact" runat="server" OnClick="uxLinkButton_AddImpact_Click" Text="Add Impact" />
<asp:LinkButton ID="uxLinkButton_DeleteImact" runat="server" Text="Delete Imact" />
<fw:FenvoliaGridView ID="uxGridView_Impact" DataSourceID="uxObjectDataSource_Impact" DataKeyNames="Identifier" runat="server" OnDataBound="uxGridView_Impact_DataBound" OnRowUpdating="uxGridView_Impact_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_Impact" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_Impact_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Impact_Update" runat="server" OnSelected="uxObjectDataSource_Impact_Selected" OnSelecting="uxObjectDataSource_Impact_Selecting" />
<asp:UpdatePanel ID="uxUpdatePanel_Urgency" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddUrgency" runat="server" OnClick="uxLinkButton_AddUrgency_Click" Text="Add Urgency" />
<asp:LinkButton ID="uxLinkButton_DeleteUrgency" runat="server" OnClick="uxLinkButton_DeleteUrgency_Click" Text="Delete Urgency" />
<fw:FenvoliaGridView ID="uxGridView_Urgency" DataSourceID="uxObjectDataSource_Urgency" DataKeyNames="Identifier" runat="server" OnDataBound="uxGridView_Urgency_DataBound" OnRowUpdating="uxGridView_Urgency_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_Urgency" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_Urgency_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Urgency_Update" runat="server" OnSelected="uxObjectDataSource_Urgency_Selected" OnSelecting="uxObjectDataSource_Urgency_Selecting" />
<asp:UpdatePanel ID="UpdatePanel_Mapping" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_AddDeleteMappingButtons" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddMapping" runat="server" OnClick="uxLinkButton_AddMapping_Click" Text="Add Mapping" />
<asp:LinkButton ID="uxLinkButton_DeleteMapping" runat="server" OnClick="uxLinkButton_DeleteMapping_Click" Text="Delete Mapping" />
<asp:PlaceHolder ID="uxPlaceHolder_MappingWarning" runat="server" />
<asp:LinkButton ID="uxLinkButton_DeleteMapping2" runat="server" Text="Delete Mapping2" />
<fw:FenvoliaGridView ID="uxGridView_Mapping" DataSourceID="uxObjectDataSource_Mapping" DataKeyNames="Identifier" runat="server" OnDataBound="uxGridView_Mapping_DataBound" OnRowUpdating="uxGridView_Mapping_RowUpdating" />
<asp:HiddenField ID="uxHiddenField_EditingMapImpact" runat="server" />
<asp:HiddenField ID="uxHiddenField_EditingMapUrgency" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Mapping" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_Mapping_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Mapping_Update" runat="server" OnSelected="uxObjectDataSource_Mapping_Selected" OnSelecting="uxObjectDataSource_Mapping_Selecting" />
<asp:ObjectDataSource ID="uxObjectDataSource_ImpactList" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_ImpactList_Select" runat="server" OnSelecting="uxObjectDataSource_ImpactList_Selecting" />
<asp:ObjectDataSource ID="uxObjectDataSource_UrgencyList" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_UrgencyList_Select" runat="server" OnSelecting="uxObjectDataSource_UrgencyList_Selecting" />
