<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<fw:FenvoliaDialog ID="dialog" runat="server">
<div id="divEditorBorder" runat="server"></div>
<asp:ImageButton ID="uxImageButton_TxtFieldSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_TxtField');" />
<telerik:RadSpell ID="uxRadSpell_TxtField" runat="server" ControlToCheck="txtTextField" ButtonType="None" />
<asp:TextBox ID="txtTextField" runat="server" />
<uc:FENVOLIAEditor ID="fenvoliaTxtField" runat="server" />
</fw:FenvoliaDialog>
