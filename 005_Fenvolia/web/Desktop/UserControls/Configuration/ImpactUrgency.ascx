<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Impact" /><telerik:RadTab Text="Urgency" /><telerik:RadTab Text="Mappings" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageViewImpact" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Impact" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddImpact" runat="server" OnClick="uxLinkButton_AddImpact_Click" Text="Add Impact" />
<asp:LinkButton ID="uxLinkButton_DeleteImact" runat="server" OnClick="uxLinkButton_DeleteImpact_Click" Text="Delete Impact" />
<fw:FenvoliaGridView ID="uxGridView_Impact" DataSourceID="uxObjectDataSource_Impact" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server" OnDataBound="uxGridView_Impact_DataBound" OnRowUpdating="uxGridView_Impact_RowUpdating">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Impact" SortExpression="Name" />
<asp:BoundField DataField="Position" HeaderText="Position" SortExpression="Position" />
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Impact" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_Impact_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Impact_Update" runat="server" OnSelected="uxObjectDataSource_Impact_Selected" OnSelecting="uxObjectDataSource_Impact_Selecting" />
</telerik:RadPageView><telerik:RadPageView ID="RadPageViewUrgency" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Urgency" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddUrgency" runat="server" OnClick="uxLinkButton_AddUrgency_Click" Text="Add Urgency" />
<asp:LinkButton ID="uxLinkButton_DeleteUrgency" runat="server" OnClick="uxLinkButton_DeleteUrgency_Click" Text="Delete Urgency" />
<fw:FenvoliaGridView ID="uxGridView_Urgency" DataSourceID="uxObjectDataSource_Urgency" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server" OnDataBound="uxGridView_Urgency_DataBound" OnRowUpdating="uxGridView_Urgency_RowUpdating">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Urgency" SortExpression="Name" />
<asp:BoundField DataField="Position" HeaderText="Position" SortExpression="Position" />
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Urgency" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_Urgency_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Urgency_Update" runat="server" OnSelected="uxObjectDataSource_Urgency_Selected" OnSelecting="uxObjectDataSource_Urgency_Selecting" />
</telerik:RadPageView><telerik:RadPageView ID="RadPageViewMappins" runat="server">
<asp:UpdatePanel ID="UpdatePanel_Mapping" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_AddDeleteMappingButtons" runat="server">
<asp:LinkButton ID="uxLinkButton_AddMapping" runat="server" OnClick="uxLinkButton_AddMapping_Click" Text="Add Mapping" />
<asp:LinkButton ID="uxLinkButton_DeleteMapping" runat="server" OnClick="uxLinkButton_DeleteMapping_Click" Text="Delete Mapping" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_MappingWarning" runat="server" Visible="false">
Every impact is mapped to every urgency: add an impact or an urgency, or delete a mapping, before adding another.
<asp:LinkButton ID="uxLinkButton_DeleteMapping2" runat="server" OnClick="uxLinkButton_DeleteMapping_Click" Text="Delete Mapping" />
</asp:PlaceHolder>
<fw:FenvoliaGridView ID="uxGridView_Mapping" DataSourceID="uxObjectDataSource_Mapping" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server" OnDataBound="uxGridView_Mapping_DataBound" OnRowUpdating="uxGridView_Mapping_RowUpdating">
<Columns>
<asp:TemplateField HeaderText="Impact" SortExpression="Impact.Name"><ItemTemplate><%# Eval("Impact.Name") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_MappingGridImpact" runat="server" DataSourceID="uxObjectDataSource_ImpactList" DataTextField="Name" DataValueField="Identifier" AppendDataBoundItems="true" SelectedValue='<%# Eval("Impact.Identifier") %>' AutoPostBack="true" OnDataBound="uxDropDownList_MappingGridImpact_DataBound" OnSelectedIndexChanged="uxDropDownList_MappingGridImpact_SelectedIndexChanged"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Urgency" SortExpression="Urgency.Name"><ItemTemplate><%# Eval("Urgency.Name") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_MappingGridUrgency" runat="server" DataSourceID="uxObjectDataSource_UrgencyList" DataTextField="Name" DataValueField="Identifier" AppendDataBoundItems="true" SelectedValue='<%# Eval("Urgency.Identifier") %>' AutoPostBack="true" OnDataBound="uxDropDownList_MappingGridUrgency_DataBound" OnSelectedIndexChanged="uxDropDownList_MappingGridUrgency_SelectedIndexChanged"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Priority" SortExpression="Priority"><ItemTemplate><%# Eval("PriorityLabel") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_MappingPriority" runat="server" SelectedIndex='<%# (int)(Fenvolia.cSupport.Entities.IncidentPriority)Eval("Priority") %>'><asp:ListItem Value="0">Low</asp:ListItem><asp:ListItem Value="1">Medium</asp:ListItem><asp:ListItem Value="2">High</asp:ListItem><asp:ListItem Value="3">Emergency</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" />
<asp:TemplateField HeaderText="Incident Default"><ItemTemplate><asp:CheckBox ID="uxCheckBox_MappingIsIncidentDefault" runat="server" Checked='<%# Eval("IsIncidentDefault") %>' AutoPostBack="true" OnCheckedChanged="uxCheckBox_MappingIsIncidentDefault_CheckedChanged" /></ItemTemplate><EditItemTemplate><asp:CheckBox ID="uxCheckBox_MappingIsIncidentDefault_Edit" runat="server" Checked='<%# Eval("IsIncidentDefault") %>' /></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Problem Default"><ItemTemplate><asp:CheckBox ID="uxCheckBox_MappingIsProblemDefault" runat="server" Checked='<%# Eval("IsProblemDefault") %>' AutoPostBack="true" OnCheckedChanged="uxCheckBox_MappingIsProblemDefault_CheckedChanged" /></ItemTemplate><EditItemTemplate><asp:CheckBox ID="uxCheckBox_MappingIsProblemDefault_Edit" runat="server" Checked='<%# Eval("IsProblemDefault") %>' /></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Change Default"><ItemTemplate><asp:CheckBox ID="uxCheckBox_MappingIsChangeDefault" runat="server" Checked='<%# Eval("IsChangeDefault") %>' AutoPostBack="true" OnCheckedChanged="uxCheckBox_MappingIsChangeDefault_CheckedChanged" /></ItemTemplate><EditItemTemplate><asp:CheckBox ID="uxCheckBox_MappingIsChangeDefault_Edit" runat="server" Checked='<%# Eval("IsChangeDefault") %>' /></EditItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:HiddenField ID="uxHiddenField_EditingMapImpact" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_EditingMapUrgency" runat="server" Value="0" />
<asp:ObjectDataSource ID="uxObjectDataSource_Mapping" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_Mapping_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Mapping_Update" runat="server" OnSelected="uxObjectDataSource_Mapping_Selected" OnSelecting="uxObjectDataSource_Mapping_Selecting"><UpdateParameters><asp:Parameter Name="Priority" Type="String" /></UpdateParameters></asp:ObjectDataSource>
<asp:ObjectDataSource ID="uxObjectDataSource_ImpactList" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_ImpactList_Select" runat="server" OnSelecting="uxObjectDataSource_ImpactList_Selecting" />
<asp:ObjectDataSource ID="uxObjectDataSource_UrgencyList" TypeName="Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency" SelectMethod="uxObjectDataSource_UrgencyList_Select" runat="server" OnSelecting="uxObjectDataSource_UrgencyList_Selecting" />
</telerik:RadPageView></telerik:RadMultiPage>
