<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="UpdatePanel_CustomStatuses" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_IncidentStatuses" runat="server">
<asp:LinkButton ID="uxLinkButton_IncidentAddStatus" runat="server" OnClick="uxLinkButton_IncidentAddStatus_Click" Text="Incident Add Status" />
<asp:LinkButton ID="uxLinkButton_IncidentDelete" runat="server" OnClick="uxLinkButton_IncidentDeleteStatus_Click" Text="Incident Delete" />
<fw:FenvoliaGridView ID="uxGridView_IncidentStatuses" DataSourceID="uxObjectDataSource_IncidentStatuses" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server" OnDataBound="uxGridView_IncidentStatuses_DataBound" OnRowUpdating="uxGridView_IncidentStatuses_RowUpdating">
<Columns>
<asp:BoundField DataField="Position" HeaderText="Position" />
<asp:BoundField DataField="Label" HeaderText="Label" />
<asp:BoundField DataField="LabelOnEud" HeaderText="End User Desktop Label" />
<asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("Type") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_StatusType" runat="server"><asp:ListItem>Open</asp:ListItem><asp:ListItem>Closed</asp:ListItem><asp:ListItem>Suspended</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_IncidentStatuses" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses" SelectMethod="uxObjectDataSource_IncidentStatuses_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_IncidentStatuses_Update" runat="server" OnSelected="uxObjectDataSource_IncidentStatuses_Selected" OnSelecting="uxObjectDataSource_IncidentStatuses_Selecting"><UpdateParameters><asp:Parameter Name="Type" /></UpdateParameters></asp:ObjectDataSource>
</asp:Panel>
<asp:Panel ID="uxPanel_ProblemStatuses" runat="server">
<asp:LinkButton ID="uxLinkButton_ProblemAddStatus" runat="server" OnClick="uxLinkButton_ProblemAddStatus_Click" Text="Problem Add Status" />
<asp:LinkButton ID="uxLinkButton_ProblemDeleteStatus" runat="server" OnClick="uxLinkButton_ProblemDeleteStatus_Click" Text="Problem Delete Status" />
<fw:FenvoliaGridView ID="uxGridView_ProblemStatuses" DataSourceID="uxObjectDataSource_ProblemStatuses" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server" OnDataBound="uxGridView_ProblemStatuses_DataBound" OnRowUpdating="uxGridView_ProblemStatuses_RowUpdating">
<Columns>
<asp:BoundField DataField="Position" HeaderText="Position" />
<asp:BoundField DataField="Label" HeaderText="Label" />
<asp:BoundField DataField="EudLabel" HeaderText="End User Desktop Label" />
<asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("Type") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_StatusType" runat="server"><asp:ListItem>Open</asp:ListItem><asp:ListItem>Closed</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ProblemStatuses" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses" SelectMethod="uxObjectDataSource_ProblemStatuses_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_ProblemStatuses_Update" runat="server" OnSelected="uxObjectDataSource_ProblemStatuses_Selected" OnSelecting="uxObjectDataSource_ProblemStatuses_Selecting"><UpdateParameters><asp:Parameter Name="Type" /></UpdateParameters></asp:ObjectDataSource>
</asp:Panel>
<asp:Panel ID="uxPanel_ChangeStatuses" runat="server">
<asp:LinkButton ID="uxLinkButton_ChangeAddStatus" runat="server" OnClick="uxLinkButton_ChangeAddStatus_Click" Text="Change Add Status" />
<asp:LinkButton ID="uxLinkButton_ChangeDeleteStatus" runat="server" OnClick="uxLinkButton_ChangeDeleteStatus_Click" Text="Change Delete Status" />
<fw:FenvoliaGridView ID="uxGridView_ChangeStatuses" DataSourceID="uxObjectDataSource_ChangeStatuses" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server" OnDataBound="uxGridView_ChangeStatuses_DataBound" OnRowUpdating="uxGridView_ChangeStatuses_RowUpdating">
<Columns>
<asp:BoundField DataField="Position" HeaderText="Position" />
<asp:BoundField DataField="Label" HeaderText="Label" />
<asp:BoundField DataField="EudLabel" HeaderText="End User Desktop Label" />
<asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("Type") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_StatusType" runat="server"><asp:ListItem>Open</asp:ListItem><asp:ListItem>Closed</asp:ListItem><asp:ListItem>Suspended</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ChangeStatuses" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses" SelectMethod="uxObjectDataSource_ChangeStatuses_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_ChangeStatuses_Update" runat="server" OnSelected="uxObjectDataSource_ChangeStatuses_Selected" OnSelecting="uxObjectDataSource_ChangeStatuses_Selecting"><UpdateParameters><asp:Parameter Name="Type" /></UpdateParameters></asp:ObjectDataSource>
</asp:Panel>
<asp:Panel ID="uxPanel_PurchaseStatuses" runat="server">
<asp:LinkButton ID="uxLinkButton_PurchaseAddStatus" runat="server" OnClick="uxLinkButton_PurchaseAddStatus_Click" Text="Purchase Add Status" />
<asp:LinkButton ID="uxLinkButton_PurchaseDeleteStatus" runat="server" OnClick="uxLinkButton_PurchaseDeleteStatus_Click" Text="Purchase Delete Status" />
<fw:FenvoliaGridView ID="uxGridView_PurchaseStatuses" DataSourceID="uxObjectDataSource_PurchaseStatuses" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server" OnDataBound="uxGridView_PurchaseStatuses_DataBound" OnRowUpdating="uxGridView_PurchaseStatuses_RowUpdating">
<Columns>
<asp:BoundField DataField="Position" HeaderText="Position" />
<asp:BoundField DataField="Label" HeaderText="Label" />
<asp:BoundField DataField="EudLabel" HeaderText="End User Desktop Label" />
<asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("Type") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_StatusType" runat="server"><asp:ListItem>Open</asp:ListItem><asp:ListItem>Closed</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_PurchaseStatuses" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses" SelectMethod="uxObjectDataSource_PurchaseStatuses_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_PurchaseStatuses_Update" runat="server" OnSelected="uxObjectDataSource_PurchaseStatuses_Selected" OnSelecting="uxObjectDataSource_PurchaseStatuses_Selecting"><UpdateParameters><asp:Parameter Name="Type" /></UpdateParameters></asp:ObjectDataSource>
</asp:Panel>
<asp:Panel ID="uxPanel_ServiceContractStatuses" runat="server">
<asp:LinkButton ID="uxLinkButton_ServiceContractAddStatus" runat="server" OnClick="uxLinkButton_ServiceContractAddStatus_Click" Text="Service Contract Add Status" />
<asp:LinkButton ID="uxLinkButton_ServiceContractDeleteStatus" runat="server" OnClick="uxLinkButton_ServiceContractDeleteStatus_Click" Text="Service Contract Delete Status" />
<fw:FenvoliaGridView ID="uxGridView_ServiceContractStatuses" DataSourceID="uxObjectDataSource_ServiceContractStatuses" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server" OnDataBound="uxGridView_ServiceContractStatuses_DataBound" OnRowUpdating="uxGridView_ServiceContractStatuses_RowUpdating">
<Columns>
<asp:BoundField DataField="Position" HeaderText="Position" />
<asp:BoundField DataField="Label" HeaderText="Label" />
<asp:BoundField DataField="EudLabel" HeaderText="End User Desktop Label" />
<asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("Type") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_StatusType" runat="server"><asp:ListItem>Active</asp:ListItem><asp:ListItem>Expired</asp:ListItem><asp:ListItem>Inactive</asp:ListItem><asp:ListItem>Suspended</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ServiceContractStatuses" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses" SelectMethod="uxObjectDataSource_ServiceContractStatuses_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_ServiceContractStatuses_Update" runat="server" OnSelected="uxObjectDataSource_ServiceContractStatuses_Selected" OnSelecting="uxObjectDataSource_ServiceContractStatuses_Selecting"><UpdateParameters><asp:Parameter Name="Type" /></UpdateParameters></asp:ObjectDataSource>
</asp:Panel>
