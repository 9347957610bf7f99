<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_RepSearch" runat="server" />
<asp:DropDownList ID="uxDropDownList_RepSearchColumn" runat="server" />
<asp:DropDownList ID="uxDropDownListRepSearchType" runat="server" />
<asp:TextBox ID="uxTextBox_RepSearch" runat="server" />
<asp:Button ID="uxButton_RepSearch" runat="server" OnClick="uxButton_RepSearch_Click" Text="Rep Search" />
<asp:Button ID="uxButton_RepShowAll" runat="server" OnClick="uxButton_RepShowAll_Click" Text="Rep Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
<div id="uxDiv_GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_Reps" runat="server" OnDataBound="uxGridView_Reps_DataBound" OnRowDataBound="uxGridView_Reps_RowDataBound" />
<asp:HiddenField ID="uxHiddenField_LastSearch" runat="server" />
<asp:HiddenField ID="uxHiddenField_VendorsOnly" runat="server" />
<asp:HiddenField ID="uxHiddenField_ExcludeRepsWithConfigurationItems" runat="server" />
<asp:HiddenField ID="uxHiddenField_Height" runat="server" />
<asp:HiddenField ID="uxHiddenField_Width" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Reps" runat="server" />
