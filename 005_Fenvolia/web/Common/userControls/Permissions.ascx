<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.Permissions" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:HiddenField ID="uxHiddenField_IsAssetManagementLicense" runat="server" />
<telerik:RadTreeView ID="PermissionsTree" runat="server"><Nodes><telerik:RadTreeNode Text="Permissions" Expanded="true"><Nodes><telerik:RadTreeNode Text="Incidents" Selected="true" /><telerik:RadTreeNode Text="Problems" /><telerik:RadTreeNode Text="Changes" /><telerik:RadTreeNode Text="Customers" /><telerik:RadTreeNode Text="Assets" /><telerik:RadTreeNode Text="Purchasing" /><telerik:RadTreeNode Text="Service Contracts" /><telerik:RadTreeNode Text="Configuration Items" /><telerik:RadTreeNode Text="Knowledge" /><telerik:RadTreeNode Text="Licensing" /><telerik:RadTreeNode Text="Reports" /><telerik:RadTreeNode Text="Archives" /><telerik:RadTreeNode Text="FAQs" /><telerik:RadTreeNode Text="Headlines" /><telerik:RadTreeNode Text="Surveys" /></Nodes></telerik:RadTreeNode></Nodes></telerik:RadTreeView>
<input type="checkbox" id="cbIncReader" runat="server" />
<asp:ListBox ID="lbIncReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1000">View My Assigned</asp:ListItem><asp:ListItem Value="1001">View My Authored</asp:ListItem><asp:ListItem Value="1002">View My Groups</asp:ListItem><asp:ListItem Value="1003">View My Location</asp:ListItem><asp:ListItem Value="1004">View All</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbIncAuthor" runat="server" />
<asp:ListBox ID="lbIncAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1005">Create New</asp:ListItem><asp:ListItem Value="1006">Use Hierarchy Templates</asp:ListItem><asp:ListItem Value="1030">Add Work History to All</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbIncEditor" runat="server" />
<asp:ListBox ID="lbIncEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1007">Edit My Assigned</asp:ListItem><asp:ListItem Value="1008">Edit My Authored</asp:ListItem><asp:ListItem Value="1009">Edit My Groups</asp:ListItem><asp:ListItem Value="1010">Edit My Location</asp:ListItem><asp:ListItem Value="1011">Edit All</asp:ListItem><asp:ListItem Value="1012">Change Customer</asp:ListItem><asp:ListItem Value="1013">Add Additional Customer</asp:ListItem><asp:ListItem Value="1014">Remove Additional Customer</asp:ListItem><asp:ListItem Value="1015">Change Priority</asp:ListItem><asp:ListItem Value="1016">Change Status</asp:ListItem><asp:ListItem Value="1017">Route</asp:ListItem><asp:ListItem Value="1018">Delete</asp:ListItem><asp:ListItem Value="1033">Schedule Recurring Ticket</asp:ListItem><asp:ListItem Value="1034">Route By Group Only</asp:ListItem><asp:ListItem Value="1096">Change Impact</asp:ListItem><asp:ListItem Value="1097">Change Urgency</asp:ListItem><asp:ListItem Value="1130">Change Approvers</asp:ListItem><asp:ListItem Value="1174">Map</asp:ListItem><asp:ListItem Value="1175">Unmap</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbProbReader" runat="server" />
<asp:ListBox ID="lbProbReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1040">View My Assigned</asp:ListItem><asp:ListItem Value="1041">View My Authored</asp:ListItem><asp:ListItem Value="1042">View My Groups</asp:ListItem><asp:ListItem Value="1043">View My Location</asp:ListItem><asp:ListItem Value="1044">View All</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbProbAuthor" runat="server" />
<asp:ListBox ID="lbProbAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1045">Create New</asp:ListItem><asp:ListItem Value="1046">Add Work History to All</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbProbEditor" runat="server" />
<asp:ListBox ID="lbProbEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1047">Edit My Assigned</asp:ListItem><asp:ListItem Value="1048">Edit My Authored</asp:ListItem><asp:ListItem Value="1049">Edit My Groups</asp:ListItem><asp:ListItem Value="1050">Edit My Location</asp:ListItem><asp:ListItem Value="1051">Edit All</asp:ListItem><asp:ListItem Value="1052">Change Priority</asp:ListItem><asp:ListItem Value="1053">Change Status</asp:ListItem><asp:ListItem Value="1054">Change Impact</asp:ListItem><asp:ListItem Value="1055">Change Urgency</asp:ListItem><asp:ListItem Value="1056">Publish</asp:ListItem><asp:ListItem Value="1057">Route</asp:ListItem><asp:ListItem Value="1058">Route By Group Only</asp:ListItem><asp:ListItem Value="1059">Delete</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbChangeReader" runat="server" />
<asp:ListBox ID="lbChangeReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1060">View My Assigned</asp:ListItem><asp:ListItem Value="1061">View My Authored</asp:ListItem><asp:ListItem Value="1062">View My Groups</asp:ListItem><asp:ListItem Value="1063">View My Location</asp:ListItem><asp:ListItem Value="1064">View All</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbChangeAuthor" runat="server" />
<asp:ListBox ID="lbChangeAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1065">Create New</asp:ListItem><asp:ListItem Value="1066">Add Work History to All</asp:ListItem><asp:ListItem Value="1082">Use Hierarchy Templates</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbChangeEditor" runat="server" />
<asp:ListBox ID="lbChangeEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1067">Edit My Assigned</asp:ListItem><asp:ListItem Value="1068">Edit My Authored</asp:ListItem><asp:ListItem Value="1069">Edit My Groups</asp:ListItem><asp:ListItem Value="1070">Edit My Location</asp:ListItem><asp:ListItem Value="1071">Edit All</asp:ListItem><asp:ListItem Value="1072">Change Priority</asp:ListItem><asp:ListItem Value="1073">Change Status</asp:ListItem><asp:ListItem Value="1074">Change Impact</asp:ListItem><asp:ListItem Value="1075">Change Urgency</asp:ListItem><asp:ListItem Value="1076">Route</asp:ListItem><asp:ListItem Value="1077">Route By Group Only</asp:ListItem><asp:ListItem Value="1078">Delete</asp:ListItem><asp:ListItem Value="1131">Change Approvers</asp:ListItem><asp:ListItem Value="1149">Schedule Recurring Change</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbCustReader" runat="server" />
<asp:ListBox ID="lbCustReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1019">View</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbCustAuthor" runat="server" />
<asp:ListBox ID="lbCustAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1020">Create New</asp:ListItem><asp:ListItem Value="1032">Create New from Incident</asp:ListItem><asp:ListItem Value="1081">Create New from Change</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbCustEditor" runat="server" />
<asp:ListBox ID="lbCustEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1021">Edit</asp:ListItem><asp:ListItem Value="1022">Change EUD Password</asp:ListItem><asp:ListItem Value="1023">Change EUD Access</asp:ListItem><asp:ListItem Value="1024">Delete</asp:ListItem><asp:ListItem Value="1172">Incident Author</asp:ListItem><asp:ListItem Value="1173">Incident Read Only</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbAssReader" runat="server" />
<asp:ListBox ID="lbAssReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1025">View Asset</asp:ListItem><asp:ListItem Value="1080">View Scan / Comparison</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbAssAuthor" runat="server" />
<asp:ListBox ID="lbAssAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1026">Create New Asset</asp:ListItem><asp:ListItem Value="1027">Create Scan / Comparison</asp:ListItem><asp:ListItem Value="1035">Use Multiple Asset Wizard</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbAssEditor" runat="server" />
<asp:ListBox ID="lbAssEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1028">Edit Asset</asp:ListItem><asp:ListItem Value="1029">Delete Asset</asp:ListItem><asp:ListItem Value="1079">Delete Scan / Comparison</asp:ListItem><asp:ListItem Value="1150">Edit Count Used</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbPurchasingReader" runat="server" />
<asp:ListBox ID="lbPurchasingReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1083">View Purchase Requests</asp:ListItem><asp:ListItem Value="1084">View Purchase Orders</asp:ListItem><asp:ListItem Value="1085">View Products</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbPurchasingAuthor" runat="server" />
<asp:ListBox ID="lbPurchasingAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1086">Create New Purchase Request</asp:ListItem><asp:ListItem Value="1087">Create New Product</asp:ListItem><asp:ListItem Value="1088">Use Purchase Request Templates</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbPurchasingEditor" runat="server" />
<asp:ListBox ID="lbPurchasingEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1089">Edit Purchase Requests</asp:ListItem><asp:ListItem Value="1090">Edit Purchase Orders</asp:ListItem><asp:ListItem Value="1091">Edit Products</asp:ListItem><asp:ListItem Value="1092">Edit Purchase Status</asp:ListItem><asp:ListItem Value="1093">Delete Purchase Requests</asp:ListItem><asp:ListItem Value="1094">Delete Purchase Orders</asp:ListItem><asp:ListItem Value="1095">Delete Products</asp:ListItem><asp:ListItem Value="1132">Change Approvers</asp:ListItem><asp:ListItem Value="1147">Edit Purchase Order Line Items</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbServiceContractReader" runat="server" />
<asp:ListBox ID="lbServiceContractReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1133">View Active</asp:ListItem><asp:ListItem Value="1134">View All</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbServiceContractAuthor" runat="server" />
<asp:ListBox ID="lbServiceContractAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1135">Create New</asp:ListItem><asp:ListItem Value="1136">Create Courtesy Work Items</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbServiceContractEditor" runat="server" />
<asp:ListBox ID="lbServiceContractEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1137">Edit All</asp:ListItem><asp:ListItem Value="1138">Change Asset, Company, and Customer</asp:ListItem><asp:ListItem Value="1139">Change Status</asp:ListItem><asp:ListItem Value="1140">Change Hours of Operation</asp:ListItem><asp:ListItem Value="1141">Delete</asp:ListItem><asp:ListItem Value="1142">Override Used Count</asp:ListItem><asp:ListItem Value="1148">Edit Expired Contracts</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbLicenseReader" runat="server" />
<asp:ListBox ID="lbLicenseReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1036">View</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbLicenseAuthor" runat="server" />
<asp:ListBox ID="lbLicenseAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1037">Create New</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbLicenseEditor" runat="server" />
<asp:ListBox ID="lbLicenseEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1038">Edit</asp:ListItem><asp:ListItem Value="1039">Delete</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbContentAuthor" runat="server" />
<asp:ListBox ID="lbContentAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1151">Add Item</asp:ListItem><asp:ListItem Value="1152">HTML Code Add Item</asp:ListItem><asp:ListItem Value="1153">Archive Add Item</asp:ListItem><asp:ListItem Value="1154">Archive HTML Code Add Item</asp:ListItem><asp:ListItem Value="1155">Admin Archive Analyst</asp:ListItem><asp:ListItem Value="1156">Add SharePoint</asp:ListItem><asp:ListItem Value="1157">Archive Add SharePoint</asp:ListItem><asp:ListItem Value="1158">Change User Dates</asp:ListItem><asp:ListItem Value="1159">Archive Change User Dates</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbContentEditor" runat="server" />
<asp:ListBox ID="lbContentEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1160">Edit Item</asp:ListItem><asp:ListItem Value="1161">Check Out/In Item</asp:ListItem><asp:ListItem Value="1162">HTML Code Item</asp:ListItem><asp:ListItem Value="1163">Archive Edit Item</asp:ListItem><asp:ListItem Value="1164">Archive Check Out/In Item</asp:ListItem><asp:ListItem Value="1165">Archive HTML Code Item</asp:ListItem><asp:ListItem Value="1166">Edit SharePoint</asp:ListItem><asp:ListItem Value="1167">Check Out/In SharePoint</asp:ListItem><asp:ListItem Value="1168">Archive Edit SharePoint</asp:ListItem><asp:ListItem Value="1169">Edit User Dates</asp:ListItem><asp:ListItem Value="1170">Check Out/In User Dates</asp:ListItem><asp:ListItem Value="1171">Archive Check Out/In SharePoint</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbHeadlineReader" runat="server" />
<asp:ListBox ID="lbHeadlineReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1104">View</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbHeadlineAuthor" runat="server" />
<asp:ListBox ID="lbHeadlineAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1105">Create New</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbHeadlineEditor" runat="server" />
<asp:ListBox ID="lbHeadlineEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1106">Edit</asp:ListItem><asp:ListItem Value="1107">Delete</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbFAQReader" runat="server" />
<asp:ListBox ID="lbFAQReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1108">View</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbFAQAuthor" runat="server" />
<asp:ListBox ID="lbFAQAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1109">Create New Topics</asp:ListItem><asp:ListItem Value="1110">Create New FAQ</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbFAQEditor" runat="server" />
<asp:ListBox ID="lbFAQEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1111">Edit FAQ Topics</asp:ListItem><asp:ListItem Value="1112">Edit FAQs</asp:ListItem><asp:ListItem Value="1113">Delete Topics</asp:ListItem><asp:ListItem Value="1114">Delete FAQs</asp:ListItem></asp:ListBox>
<asp:RadioButtonList ID="rbReportViewer" runat="server" onclick="Permissions.reportCheckChanged();"><asp:ListItem Value="0" Selected="True">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_AdHoc" runat="server" Text="Ad Hoc Reports:" />
<asp:RadioButtonList ID="uxRadioButtonList_AdHoc" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_ManageReports" runat="server" Text="Manage Reports:" />
<asp:RadioButtonList ID="uxRadioButtonList_ManageReports" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="rbArchiveViewer" runat="server"><asp:ListItem Value="0" Selected="True">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="rbSurveyViewer" runat="server"><asp:ListItem Value="0" Selected="True">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="rbSurveyEditor" runat="server"><asp:ListItem Value="0" Selected="True">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<input type="checkbox" id="cbCIReader" runat="server" />
<asp:ListBox ID="lbCIReader" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1143">View</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbCIAuthor" runat="server" />
<asp:ListBox ID="lbCIAuthor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1145">Create New</asp:ListItem></asp:ListBox>
<input type="checkbox" id="cbCIEditor" runat="server" />
<asp:ListBox ID="lbCIEditor" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1144">Edit</asp:ListItem><asp:ListItem Value="1146">Delete</asp:ListItem></asp:ListBox>
