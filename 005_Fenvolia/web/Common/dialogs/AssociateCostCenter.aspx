<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.AssociateCostCenter" %>
<%@ Register Src="~/Common/userControls/CostCenterSelect.ascx" TagPrefix="uc" TagName="CostCenterSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Associate Cost Center</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxUpdatePanel_Main" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CostCenterSelect ID="uxCostCenterSelect" runat="server" />
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:HiddenField ID="uxHiddenField_CostCenterId" runat="server" />
<asp:HiddenField ID="uxHiddenField_JobFunctionId" runat="server" />
<asp:HiddenField ID="uxHiddenField_CostCenterText" runat="server" />
<asp:HiddenField ID="uxHiddenField_JobFunctionText" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedIdentifiers" runat="server" />
</form>
</body>
</html>
