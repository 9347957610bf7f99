<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.Permissions" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:HiddenField ID="uxHiddenField_IsAssetManagementLicense" runat="server" />
<telerik:RadTreeView ID="PermissionsTree" runat="server"><Nodes><telerik:RadTreeNode Text="Permissions" Expanded="true"><Nodes><telerik:RadTreeNode Text="Incidents" Selected="true" /><telerik:RadTreeNode Text="Problems" /><telerik:RadTreeNode Text="Changes" /><telerik:RadTreeNode Text="Customers" /><telerik:RadTreeNode Text="Assets" /><telerik:RadTreeNode Text="Purchasing" /><telerik:RadTreeNode Text="Service Contracts" /><telerik:RadTreeNode Text="Configuration Items" /><telerik:RadTreeNode Text="Knowledge" /><telerik:RadTreeNode Text="Licensing" /><telerik:RadTreeNode Text="Reports" /><telerik:RadTreeNode Text="Archives" /><telerik:RadTreeNode Text="FAQs" /><telerik:RadTreeNode Text="Headlines" /><telerik:RadTreeNode Text="Surveys" /></Nodes></telerik:RadTreeNode></Nodes></telerik:RadTreeView>
<input type="checkbox" id="cbIncReader" runat="server" />
<asp:ListBox ID="lbIncReader" runat="server" />
<input type="checkbox" id="cbIncAuthor" runat="server" />
<asp:ListBox ID="lbIncAuthor" runat="server" />
<input type="checkbox" id="cbIncEditor" runat="server" />
<asp:ListBox ID="lbIncEditor" runat="server" />
<input type="checkbox" id="cbProbReader" runat="server" />
<asp:ListBox ID="lbProbReader" runat="server" />
<input type="checkbox" id="cbProbAuthor" runat="server" />
<asp:ListBox ID="lbProbAuthor" runat="server" />
<input type="checkbox" id="cbProbEditor" runat="server" />
<asp:ListBox ID="lbProbEditor" runat="server" />
<input type="checkbox" id="cbChangeReader" runat="server" />
<asp:ListBox ID="lbChangeReader" runat="server" />
<input type="checkbox" id="cbChangeAuthor" runat="server" />
<asp:ListBox ID="lbChangeAuthor" runat="server" />
<input type="checkbox" id="cbChangeEditor" runat="server" />
<asp:ListBox ID="lbChangeEditor" runat="server" />
<input type="checkbox" id="cbCustReader" runat="server" />
<asp:ListBox ID="lbCustReader" runat="server" />
<input type="checkbox" id="cbCustAuthor" runat="server" />
<asp:ListBox ID="lbCustAuthor" runat="server" />
<input type="checkbox" id="cbCustEditor" runat="server" />
<asp:ListBox ID="lbCustEditor" runat="server" />
<input type="checkbox" id="cbAssReader" runat="server" />
<asp:ListBox ID="lbAssReader" runat="server" />
<input type="checkbox" id="cbAssAuthor" runat="server" />
<asp:ListBox ID="lbAssAuthor" runat="server" />
<input type="checkbox" id="cbAssEditor" runat="server" />
<asp:ListBox ID="lbAssEditor" runat="server" />
<input type="checkbox" id="cbPurchasingReader" runat="server" />
<asp:ListBox ID="lbPurchasingReader" runat="server" />
<input type="checkbox" id="cbPurchasingAuthor" runat="server" />
<asp:ListBox ID="lbPurchasingAuthor" runat="server" />
<input type="checkbox" id="cbPurchasingEditor" runat="server" />
<asp:ListBox ID="lbPurchasingEditor" runat="server" />
<input type="checkbox" id="cbServiceContractReader" runat="server" />
<asp:ListBox ID="lbServiceContractReader" runat="server" />
<input type="checkbox" id="cbServiceContractAuthor" runat="server" />
<asp:ListBox ID="lbServiceContractAuthor" runat="server" />
<input type="checkbox" id="cbServiceContractEditor" runat="server" />
<asp:ListBox ID="lbServiceContractEditor" runat="server" />
<input type="checkbox" id="cbLicenseReader" runat="server" />
<asp:ListBox ID="lbLicenseReader" runat="server" />
<input type="checkbox" id="cbLicenseAuthor" runat="server" />
<asp:ListBox ID="lbLicenseAuthor" runat="server" />
<input type="checkbox" id="cbLicenseEditor" runat="server" />
<asp:ListBox ID="lbLicenseEditor" runat="server" />
<input type="checkbox" id="cbContentAuthor" runat="server" />
<asp:ListBox ID="lbContentAuthor" runat="server" />
<input type="checkbox" id="cbContentEditor" runat="server" />
<asp:ListBox ID="lbContentEditor" runat="server" />
<input type="checkbox" id="cbHeadlineReader" runat="server" />
<asp:ListBox ID="lbHeadlineReader" runat="server" />
<input type="checkbox" id="cbHeadlineAuthor" runat="server" />
<asp:ListBox ID="lbHeadlineAuthor" runat="server" />
<input type="checkbox" id="cbHeadlineEditor" runat="server" />
<asp:ListBox ID="lbHeadlineEditor" runat="server" />
<input type="checkbox" id="cbFAQReader" runat="server" />
<asp:ListBox ID="lbFAQReader" runat="server" />
<input type="checkbox" id="cbFAQAuthor" runat="server" />
<asp:ListBox ID="lbFAQAuthor" runat="server" />
<input type="checkbox" id="cbFAQEditor" runat="server" />
<asp:ListBox ID="lbFAQEditor" runat="server" />
<asp:RadioButtonList ID="rbReportViewer" runat="server" onclick="Permissions.reportCheckChanged();"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_AdHoc" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_AdHoc" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_ManageReports" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_ManageReports" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="rbArchiveViewer" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="rbSurveyViewer" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="rbSurveyEditor" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem></asp:RadioButtonList>
<input type="checkbox" id="cbCIReader" runat="server" />
<asp:ListBox ID="lbCIReader" runat="server" />
<input type="checkbox" id="cbCIAuthor" runat="server" />
<asp:ListBox ID="lbCIAuthor" runat="server" />
<input type="checkbox" id="cbCIEditor" runat="server" />
<asp:ListBox ID="lbCIEditor" runat="server" />
