<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.ChartDesigner" MasterPageFile="~/Desktop/Dock.Master" Title="Chart Designer" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="System.Web.DataVisualization" Namespace="System.Web.UI.DataVisualization.Charting" TagPrefix="chart" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/Viewer.ascx" TagPrefix="uc" TagName="Viewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:Viewer ID="uxQueryEngine_Viewer" runat="server" />
<div id="uxDiv_NotificationBar" runat="server"></div>
<div id="uxDiv_Wrapper" runat="server">
<asp:Label ID="uxLabel_StepOne" runat="server" Text="Step 1: Select a Starting View or Chart:" />
<uc:QueryPicker ID="uxQueryPicker_Manager" runat="server" OnSelectedValueChanged="uxQueryPicker_Manager_SelectedValueChanged" />
<asp:Label ID="uxLabel_StepTwo" runat="server" Text="Step 2: Select a Value to Chart:" />
<telerik:RadTreeView ID="uxRadTreeView_ChartConfig" runat="server" OnNodeClick="uxRadTreeView_ChartConfig_NodeClick" OnNodeEdit="uxRadTreeView_ChartConfig_NodeEdit" />
<asp:Label ID="uxLabel_StepThree" runat="server" Text="Step 3: Configure Chart Parameters:" />
<asp:RadioButtonList ID="uxRadioButtonList_GaugeOrChart" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_GaugeOrChart_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Chart</asp:ListItem><asp:ListItem Value="1">Gauge</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_ChartTitle" runat="server" Text="Chart Title:" />
<asp:TextBox ID="uxTextBox_ChartTitle" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ChartTypes" runat="server">Chart Type:
<telerik:RadComboBox ID="uxRadComboBox_ChartTypes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadComboBox_ChartTypes_SelectedIndexChanged" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_GaugeTypes" runat="server" Visible="false">Gauge Type:
<telerik:RadComboBox ID="uxRadComboBox_GaugeTypes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadComboBox_GaugeTypes_SelectedIndexChanged" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_MaxGaugeValue" runat="server" Visible="false">Maximum Value:
<asp:TextBox ID="uxTextBox_MaxGaugeValue" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_FaceColor" runat="server" Visible="false">Face Color:
<asp:RadioButtonList ID="uxRadioButtonList_FaceColor" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_FaceColor_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Rainbow</asp:ListItem><asp:ListItem Value="1">Color</asp:ListItem></asp:RadioButtonList>
<telerik:RadColorPicker ID="uxRadColorPicker_FaceColor" runat="server" />
<asp:TextBox ID="uxTextBox_FaceColor" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Top" runat="server">
<asp:Label ID="uxLabel_Top" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_Top" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_Top_SelectedIndexChanged"><asp:ListItem Value="0">Top</asp:ListItem><asp:ListItem Value="1" Selected="True">All</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_TopTextbox" runat="server" Text="Top:" />
<asp:TextBox ID="uxTextBox_Top" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Take" runat="server">
<asp:Label ID="uxLabel_Take" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_Take" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_Take_SelectedIndexChanged"><asp:ListItem Value="0">Take</asp:ListItem><asp:ListItem Value="1" Selected="True">All</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_TakeTextbox" runat="server" Text="Take:" />
<asp:TextBox ID="uxTextBox_Take" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_SortDirection" runat="server">Sort Direction:
<asp:DropDownList ID="uxDropDownList_SortDirection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_SortDirection_SelectedIndexChanged"><asp:ListItem Value="1">Ascending</asp:ListItem><asp:ListItem Value="2">Descending</asp:ListItem></asp:DropDownList></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_AvailabilityOptions" runat="server"><asp:DropDownList ID="uxDropDownList_Availability" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Availability_SelectedIndexChanged"><asp:ListItem Value="0">Only me</asp:ListItem><asp:ListItem Value="1">Teams</asp:ListItem></asp:DropDownList> <asp:LinkButton ID="uxLinkButton_ManageAvailability" runat="server" OnClick="uxLinkButton_ManageAvailability_Click" Text="Manage Availability" Visible="false" /></asp:PlaceHolder>
<asp:Panel ID="uxPanel_Availability" runat="server" Visible="false">
<asp:LinkButton ID="uxLinkButton_AddRestriction" runat="server" OnClick="uxLinkButton_AddRestriction_Click" Text="Add Restriction" /> <asp:LinkButton ID="uxLinkButton_RemoveRestriction" runat="server" OnClick="uxLinkButton_RemoveRestriction_Click" Text="Remove Restriction" />
<fw:FenvoliaGridView ID="uxGridView_Restrictions" DataSourceID="uxObjectDataSource_Restrictions" DataKeyNames="IdentifierAndType" RowSelectorDataKeyName="IdentifierAndType" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server">
<Columns>
<asp:BoundField DataField="DisplayName" HeaderText="Name" SortExpression="DisplayName" />
<asp:BoundField DataField="RestrictorType" HeaderText="Type" SortExpression="RestrictorType" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Restrictions" TypeName="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.ChartDesigner" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Restrictions_Selecting" />
<asp:Button ID="uxButton_Finish" runat="server" OnClick="uxButton_Finish_Click" Text="Finish" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddRepsOrGroups" runat="server" Visible="false">
<asp:RadioButtonList ID="uxRadioButtonList_RepOrGroup" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_RepOrGroup_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Groups</asp:ListItem><asp:ListItem Value="1">Support Representatives</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_Groups" runat="server"><uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" /></asp:Panel>
<asp:Panel ID="uxPanel_Reps" runat="server" Visible="false"><uc:RepSelect ID="uxRepSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="RepSearchSettings" /></asp:Panel>
<asp:Button ID="uxButton_AddRestriction" runat="server" OnClick="uxButton_AddRestriction_Click" Text="Add Restriction" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
</asp:Panel>
<div id="uxDiv_ChartArea" runat="server">
<chart:Chart ID="uxChart" runat="server" OnCustomizeMapAreas="uxChart_CustomizeMapAreas" />
<div id="VisifireChartContainer" runat="server"></div></div>
<asp:HiddenField ID="uxHiddenField_QueryId" runat="server" />
<asp:Button ID="uxButton_Alert" runat="server" Text="Alert" />
<asp:Button ID="uxButton_DisableSilverlightCharts" runat="server" OnClick="uxButton_DisableSilverlightCharts_Click" Text="Disable Silverlight Charts" style="display:none" />
<asp:HiddenField ID="uxHiddenField_ChartColumn2" runat="server" />
<asp:HiddenField ID="uxHiddenField_ChartColumn" runat="server" OnValueChanged="uxHiddenField_ChartColumn_ValueChanged" />
<div id="uxDiv_Help" runat="server"></div>
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
</div>
<div id="uxDiv_Query" runat="server"><asp:Button ID="uxButton_Back" runat="server" OnClick="uxButton_Back_Click" Text="Back" /></div>
<div id="uxDiv_ChartNotFound" runat="server" visible="false">The chart was not found. <asp:LinkButton ID="uxLinkButton_ChartNotFound" runat="server" OnClick="uxLinkButton_ChartNotFound_Click" Text="Design a new chart" /></div>
</asp:Content>
