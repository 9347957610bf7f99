<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.ScanDefinitions" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Scan Definitions" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<table>
<tr><td>Name:</td><td><asp:TextBox ID="uxTextBox_Name" runat="server" /></td></tr>
<tr><td>Enabled:</td><td><asp:CheckBox ID="uxCheckBox_IsEnabled" runat="server" Checked="true" /></td></tr>
<tr><td>Scan:</td><td><asp:RadioButtonList ID="uxRadioButtonList_ScanType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">IP addresses</asp:ListItem><asp:ListItem Value="2">Active Directory</asp:ListItem><asp:ListItem Value="3">DNS</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>IP addresses included:</td><td><asp:TextBox ID="uxTextBox_IPAddressesIncluded" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
<tr><td>IP addresses excluded:</td><td><asp:TextBox ID="uxTextBox_IPAddressesExcluded" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
<tr><td>Hosts:</td><td><asp:TextBox ID="uxTextBox_IPHosts" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
<tr><td>DNS hosts:</td><td><asp:TextBox ID="uxTextBox_DNSHosts" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
<tr><td>Active Directory path:</td><td><asp:TextBox ID="uxTextBox_ADPath" runat="server" /></td></tr>
<tr><td>Frequency:</td><td><asp:RadioButtonList ID="uxRadioButtonList_Frequency" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Daily</asp:ListItem><asp:ListItem Value="2">Weekly</asp:ListItem><asp:ListItem Value="3">Monthly</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>Start time (HH:mm):</td><td><asp:TextBox ID="uxTextBox_StartTime" runat="server" Text="00:00" /></td></tr>
<tr><td>Duration (minutes):</td><td><asp:TextBox ID="uxTextBox_Duration" runat="server" Text="60" /></td></tr>
<tr><td>Scan on weekends:</td><td><asp:CheckBox ID="uxCheckBox_ScheduleOnWeekends" runat="server" /></td></tr>
<tr><td>SNMP community:</td><td><asp:TextBox ID="uxTextBox_SnmpCommunity" runat="server" Text="public" /></td></tr>
<tr><td>WMI impersonation:</td><td><asp:CheckBox ID="uxCheckBox_WMIImpersonate" runat="server" /></td></tr>
<tr><td>WMI user name:</td><td><asp:TextBox ID="uxTextBox_WMIUserName" runat="server" /></td></tr>
<tr><td>WMI password:</td><td><asp:TextBox ID="uxTextBox_WMIPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td>Create assets from scans:</td><td><asp:CheckBox ID="uxCheckBox_EnableAutoAssetCreate" runat="server" /></td></tr>
<tr><td>Fill in serial numbers:</td><td><asp:CheckBox ID="uxCheckBox_PopulateAssetSerialNumber" runat="server" /></td></tr>
<tr><td>E-mail addresses to notify:</td><td><asp:TextBox ID="uxTextBox_EmailAddressesToNotify" runat="server" /></td></tr>
</table>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" Value="0" />
<asp:Button ID="uxButton_Save" runat="server" Text="Save" OnClick="uxButton_Save_Click" />
</asp:Content>
