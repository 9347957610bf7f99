<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.UserControls.PrintAssetScanControl" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cAsset" Namespace="Fenvolia.cAsset.Web.UI.WebControls" TagPrefix="ca" %>
<ca:Asset ID="assetControl" runat="server" />
<asp:Label ID="errorMessage" runat="server" />
<asp:Literal ID="ltlTitle" runat="server" />
