<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.CustomNumberConfig" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<div id="uxDivCustomNumberLabel" runat="server"></div>
<asp:Label ID="uxLabelCustomNumberLabel" runat="server" Text="Custom Number Label:" />
<asp:TextBox ID="uxTextBoxCustomNumberLabel" runat="server" />
<asp:Label ID="Label4" runat="server" Text="Custom Number Generation Method:" />
<asp:RadioButtonList ID="uxRBLCustomNumberGenMethod" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Generate automatically</asp:ListItem><asp:ListItem Value="0">Enter manually</asp:ListItem></asp:RadioButtonList>
<div id="uxDivManualNumberDetails" runat="server"></div>
<asp:Label ID="uxLabelCustomNumberRequiredOnIncidentSave" runat="server" Text="Custom Number Required On Save:" />
<uc:ToggleButton ID="uxToggleButtonRequiredOnIncidentSave" runat="server" />
<div id="uxDivReadonlyWhenSaved" runat="server"></div>
<asp:Label ID="Label7" runat="server" Text="Mark Read Only When Saved:" />
<uc:ToggleButton ID="uxToggleButtonRBLMarkReadOnlyWhenSaved" runat="server" />
<div id="uxDivSeqDetails" runat="server"></div>
<asp:Label ID="uxLabelNumberLengthNote" runat="server" />
<div id="uxDivCurrentCharacterCount" runat="server"></div>
<asp:Label ID="Label14" runat="server" Text="Current Character Count" />
<asp:Label ID="uxLabelCharactersUsed" runat="server" Text="Characters Used:" />
<asp:Label ID="uxLabelPrefixCount" runat="server" Text="Prefix Count:" />
<asp:Label ID="uxLabelPrefixCountValue" runat="server" />
<asp:Label ID="uxLabelSuffixCount" runat="server" Text="Suffix Count:" />
<asp:Label ID="uxLabelSuffixCountValue" runat="server" />
<asp:Label ID="uxLabelSeqNumberCount" runat="server" Text="Sequence Number Count:" />
<asp:Label ID="uxLabelSeqNumberCountValue" runat="server" />
<asp:Label ID="uxLabelCustomNumberExample1" runat="server" Text="Custom Number Example:" />
<asp:Label ID="uxLabelCustomNumberExample2" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxListFixOptions" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">Prefix</asp:ListItem><asp:ListItem Value="1">Suffix</asp:ListItem></asp:CheckBoxList>
<div id="uxDivPrefixOptions" runat="server"></div>
<asp:Label ID="uxLabelPrefixType" runat="server" Text="Prefix Type:" />
<asp:RadioButtonList ID="uxRBLPrefixType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Static</asp:ListItem><asp:ListItem Value="0">Date</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabelStaticPrefixType" runat="server" Text="Static Prefix" />
<div id="uxDivStaticPrefix" runat="server"></div>
<asp:Label ID="uxLabelCustomPrefix" runat="server" Text="Custom Prefix:" />
<asp:TextBox ID="uxTextBoxCustomPrefix" runat="server" />
<div id="uxDivDynamicPrefix" runat="server"></div>
<asp:Label ID="uxLabelDynamicPrefix" runat="server" Text="Dynamic Prefix:" />
<asp:RadioButtonList ID="uxRBLPrefix" runat="server"><asp:ListItem Value="6" Selected="True">ddmmmyy</asp:ListItem><asp:ListItem Value="5">mmmyy</asp:ListItem><asp:ListItem Value="4">yyyy</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabelPrefixSeparator" runat="server" Text="Prefix Separator:" />
<asp:TextBox ID="uxTextBoxPrefixSeparator" runat="server" />
<asp:Label ID="uxLabelSeqStartNumber" runat="server" Text="Sequence Start Number:" />
<asp:TextBox ID="uxTextBoxSeqStartNumber" runat="server" />
<div id="uxDivDynamicSequenceRestart" runat="server"></div>
<asp:Label ID="uxLabelRestartSequence" runat="server" Text="Restart Sequence:" />
<uc:ToggleButton ID="uxToggleButtonRestartSequence" runat="server" />
<div id="uxDivDynamicEndMaxAllowed" runat="server"></div>
<asp:Label ID="uxLabelDynamicEndMaxAllowed" runat="server" />
<div id="uxDivStaticSequenceRestart" runat="server"></div>
<asp:Label ID="uxLabelSeqEndNumber" runat="server" Text="Sequence End Number:" />
<asp:TextBox ID="uxTextBoxSeqEndNumber" runat="server" />
<asp:Label ID="uxLabelStaticEndMaxAllowed" runat="server" />
<div id="uxDivSuffixOptions" runat="server"></div>
<asp:Label ID="uxLabelSuffixType" runat="server" Text="Suffix Type:" />
<asp:RadioButtonList ID="uxSuffixType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Static</asp:ListItem><asp:ListItem Value="0">Date</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabelStaticSuffixType" runat="server" Text="Static Suffix" />
<div id="uxDivStaticSuffix" runat="server"></div>
<asp:Label ID="uxLabelCustomSuffix" runat="server" Text="Custom Suffix:" />
<asp:TextBox ID="uxTextBoxCustomSuffix" runat="server" />
<div id="uxDivDynamicSuffix" runat="server"></div>
<asp:Label ID="uxLabelDynamicSuffix" runat="server" Text="Dynamic Suffix:" />
<asp:RadioButtonList ID="uxRBLSuffix" runat="server"><asp:ListItem Value="6" Selected="True">ddmmmyy</asp:ListItem><asp:ListItem Value="5">mmmyy</asp:ListItem><asp:ListItem Value="4">yyyy</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabelSuffixSeparator" runat="server" Text="Suffix Separator:" />
<asp:TextBox ID="uxTexBoxSuffixSeparator" runat="server" />
<asp:HiddenField ID="uxHiddenFieldCustomNumberEnabled" runat="server" />
<input type="hidden" id="uxHiddenInputRestartSequence" runat="server" />
<asp:HiddenField ID="uxHiddenFieldShowedConfirm" runat="server" />
<asp:HiddenField ID="uxHiddenFieldHostPageSaveButtonID" runat="server" />
