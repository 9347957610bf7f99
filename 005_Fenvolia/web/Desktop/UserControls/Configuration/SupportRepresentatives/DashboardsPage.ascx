<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" />
<uc:RepSelect ID="uxRepSelect" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_PurchaseProducts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Dashboards" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddDashboard" runat="server" OnClick="uxLinkButton_AddDashboard_Click" Text="Add Dashboard" />
<asp:Literal ID="uxLiteral_LinkSpace" runat="server" />
<asp:LinkButton ID="uxLinkButton_DeleteDashboard" runat="server" OnClick="uxLinkButton_DeleteDashboard_Click" Text="Delete Dashboard" />
<fw:FenvoliaGridView ID="uxGridView_Dashboards" DataSourceID="uxObjectDataSource_Dashboards" DataKeyNames="Identifier" runat="server" OnDataBound="uxGridView_Dashboards_DataBound" OnRowDataBound="uxGridView_Dashboards_RowDataBound" OnRowUpdating="uxGridView_Dashboards_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_Dashboards" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage" SelectMethod="uxObjectDataSource_Dashboards_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Dashboards_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Dashboards_Update" runat="server" OnSelected="uxObjectDataSource_Dashboards_Selected" OnSelecting="uxObjectDataSource_Dashboards_Selecting" />
<asp:Panel ID="uxPanel_Availability" runat="server" />
<asp:Panel ID="uxPanel_Options" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddRestriction" runat="server" OnClick="uxLinkButton_AddRestriction_Click" Text="Add Restriction" />
<asp:LinkButton ID="uxLinkButton_RemoveRestriction" runat="server" OnClick="uxLinkButton_RemoveRestriction_Click" Text="Remove Restriction" />
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_Restrictions" DataSourceID="uxObjectDataSource_Restrictions" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Restrictions" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Restrictions_Selecting" />
<asp:Button ID="uxButton_Finish" runat="server" OnClick="uxButton_Finish_Click" Text="Finish" />
<asp:Panel ID="uxPanel_AddRepsOrGroups" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_RepOrGroup" runat="server" OnSelectedIndexChanged="uxRadioButtonList_RepOrGroup_SelectedIndexChanged" />
<asp:Panel ID="uxPanel_Groups" runat="server" />
<asp:Panel ID="uxPanel_Reps" runat="server" />
<asp:Button ID="uxButton_AddRestriction" runat="server" OnClick="uxButton_AddRestriction_Click" Text="Add Restriction" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
