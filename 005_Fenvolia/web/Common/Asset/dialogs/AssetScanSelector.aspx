<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs.AssetScanSelector" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Asset Scan Selector</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:CheckBox ID="cbInfraredDevices" runat="server" Text="Infrared Devices" />
<asp:CheckBox ID="cbIdeControllers" runat="server" Text="Ide Controllers" />
<asp:CheckBox ID="cbFloppyDrives" runat="server" Text="Floppy Drives" />
<asp:CheckBox ID="cbFloppyControllers" runat="server" Text="Floppy Controllers" />
<asp:CheckBox ID="cbPortConnectors" runat="server" Text="Port Connectors" />
<asp:CheckBox ID="cbParallelPorts" runat="server" Text="Parallel Ports" />
<asp:CheckBox ID="cbSerialPorts" runat="server" Text="Serial Ports" />
<asp:CheckBox ID="cbModems" runat="server" Text="Modems" />
<asp:CheckBox ID="cbDesktopMonitors" runat="server" Text="Desktop Monitors" />
<asp:CheckBox ID="cbVideoControllers" runat="server" Text="Video Controllers" />
<asp:CheckBox ID="cbCdRomDrives" runat="server" Text="Cd Rom Drives" />
<asp:CheckBox ID="cbBios" runat="server" Text="Bios" />
<asp:CheckBox ID="cbServices" runat="server" Text="Services" />
<asp:CheckBox ID="cbPcmciaControllers" runat="server" Text="Pcmcia Controllers" />
<asp:CheckBox ID="cbPointingDevices" runat="server" Text="Pointing Devices" />
<asp:CheckBox ID="cbKeyboards" runat="server" Text="Keyboards" />
<asp:CheckBox ID="cbPhysicalMemory" runat="server" Text="Physical Memory" />
<asp:CheckBox ID="cbComputerSystem" runat="server" Text="Computer System" />
<asp:CheckBox ID="cbNetworkAdapters" runat="server" Text="Network Adapters" />
<asp:CheckBox ID="cbProcessors" runat="server" Text="Processors" />
<asp:CheckBox ID="cbDiskDrives" runat="server" Text="Disk Drives" />
<asp:CheckBox ID="cbLogicalDrives" runat="server" Text="Logical Drives" />
<asp:CheckBox ID="cbSoftwareTitles" runat="server" Text="Software Titles" />
<asp:CheckBox ID="cbProcesses" runat="server" Text="Processes" />
<asp:CheckBox ID="cbHotFixes" runat="server" Text="Hot Fixes" />
<asp:CheckBox ID="cbSystemSlots" runat="server" Text="System Slots" />
<asp:CheckBox ID="cbOperatingSystem" runat="server" Text="Operating System" />
<asp:TextBox ID="tbHost" runat="server" />
<asp:TextBox ID="tbUser" runat="server" />
<asp:TextBox ID="tbPass" runat="server" />
<asp:TextBox ID="tbComm" runat="server" />
<asp:PlaceHolder ID="phUseDefaultCredentials" runat="server" Visible="false">
<input type="radio" id="rbUseDefaultYes" runat="server" name="UseDefaultCredentials" onclick="UseDefaultCredentials(true)" />
<input type="radio" id="rbUseDefaultNo" runat="server" name="UseDefaultCredentials" onclick="UseDefaultCredentials(false)" />
</asp:PlaceHolder>
<cs:Section ID="computerSystemsSection" runat="server" TitleText="Computer Systems" />
<cs:Section ID="systemPortsSection" runat="server" TitleText="System Ports" />
<cs:Section ID="peripheralsSection" runat="server" TitleText="Peripherals" />
<cs:Section ID="hardwareControllersSection" runat="server" TitleText="Hardware Controllers" />
<cs:Section ID="systemHardwareSection" runat="server" TitleText="System Hardware" />
<cs:Section ID="drivesSection" runat="server" TitleText="Drives" />
<input type="button" id="btnScan" runat="server" value="Scan" />
<input type="hidden" id="txtIncidentNumber" runat="server" />
<input type="hidden" id="uxHidden_WorkItemType" runat="server" />
<input type="hidden" id="txtAssetGUID" runat="server" />
<input type="hidden" id="txtAssetTypeID" runat="server" />
<div id="uxDiv_Help" runat="server"></div>
</form>
</body>
</html>
