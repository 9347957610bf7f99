<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.DefaultMappingSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<div id="uxDiv_GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_Mappings" DataSourceID="uxObjectDataSource_Mappings" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Mappings" TypeName="Fenvolia.Desktop.UserControls.Configuration.DefaultMappingSelect" SelectMethod="uxObjectDataSource_Mappings_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Mappings_Selecting" />
<asp:HiddenField ID="uxHiddenField_DefaultMappingId" runat="server" />
