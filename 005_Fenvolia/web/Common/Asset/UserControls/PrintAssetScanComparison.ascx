<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.UserControls.PrintAssetScanComparison" %>
<%@ Register Assembly="Fenvolia.cAsset" Namespace="Fenvolia.cAsset.Web.UI.WebControls" TagPrefix="ca" %>
<asp:Literal ID="uxLiteral_Title" runat="server" />
<ca:Asset ID="uxAsset_Comparison" runat="server" />
