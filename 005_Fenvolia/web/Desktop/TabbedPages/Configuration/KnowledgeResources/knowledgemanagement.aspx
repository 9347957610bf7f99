<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.KnowledgeResources.KnowledgeManagement" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Knowledge Management" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:TextBox ID="txtCommentsLabel" runat="server" />
<asp:Label ID="uxLabel_UseApproval" runat="server" Text="Use Approval:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseApproval" runat="server" />
<asp:Label ID="uxLabel_UseRightAnswers" runat="server" Text="Use Right Answers:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseRightAnswers" runat="server" />
<asp:Label ID="uxLabel_RightAnswersSearchOptions" runat="server" Text="Right Answers Search Options:" />
<asp:CheckBox ID="uxCheckBox_SearchOptionsDescription" runat="server" Text="Search Options Description" />
<asp:CheckBox ID="uxCheckBox_SearchOptionsCategories" runat="server" Text="Search Options Categories" />
<asp:Label ID="uxLabel_UseCustFields" runat="server" Text="Use Custom Fields:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseCustFields" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_UseCustFields_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_CustomFieldTabName" runat="server" Text="Custom Field Tab Name:" />
<asp:TextBox ID="uxTextBox_CustomFieldTabName" runat="server" />
<asp:Label ID="uxLabel_EnableFeedback" runat="server" Text="Enable Feedback:" />
<asp:RadioButtonList ID="uxRadioButtonList_EnableFeedback" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_EnableUsefulness" runat="server" Text="Enable Usefulness:" />
<asp:RadioButtonList ID="uxRadioButtonList_EnableUsefulness" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_UsefulnessQuestion" runat="server" Text="Usefulness Question:" />
<asp:TextBox ID="txtUsefulnessQuestion" runat="server" />
<asp:Label ID="uxLabel_ShowCommentsTextField" runat="server" Text="Show Comments Text Field:" />
<asp:RadioButtonList ID="uxRadioButtonList_ShowCommentsTextField" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_Comments" runat="server" Text="Comments Label:" />
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
</asp:Content>
