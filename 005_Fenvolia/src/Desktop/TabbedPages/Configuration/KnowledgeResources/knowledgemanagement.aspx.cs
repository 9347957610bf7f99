/*
 * Loads the knowledge-management settings from SysConfig.Knowledge into radio lists, text boxes
 * and check boxes on the first request. On submit it copies them back into a KnowledgeConfigData,
 * saves that through ConfigProxyService and refreshes SysConfig. The custom-field radio list
 * decides whether its tab-name label and box are enabled, both after loading and when the
 * selection changes. That list is read by index, with 0 meaning yes, while the other lists are
 * read by the value "1". Right-answers search options are a flags value built from two check
 * boxes, and the categories box is hidden when incident categories are off.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Web.Desktop.UserControls;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Desktop.TabbedPages.Configuration.KnowledgeResources
{
	/// <summary>
	/// This page is used to set up the knowledge management settings.
	/// </summary>
	public class KnowledgeManagement : LicensedPageBase
	{
		protected TextBox txtCommentsLabel;
		protected Label uxLabel_UseApproval;
		protected RadioButtonList uxRadioButtonList_UseApproval;
		protected Label uxLabel_UseRightAnswers;
		protected RadioButtonList uxRadioButtonList_UseRightAnswers;
		protected Label uxLabel_RightAnswersSearchOptions;
		protected CheckBox uxCheckBox_SearchOptionsDescription;
		protected CheckBox uxCheckBox_SearchOptionsCategories;
		protected Label uxLabel_UseCustFields;
		protected RadioButtonList uxRadioButtonList_UseCustFields;
		protected Label uxLabel_CustomFieldTabName;
		protected TextBox uxTextBox_CustomFieldTabName;
		protected Label uxLabel_EnableFeedback;
		protected RadioButtonList uxRadioButtonList_EnableFeedback;
		protected Label uxLabel_EnableUsefulness;
		protected RadioButtonList uxRadioButtonList_EnableUsefulness;
		protected Label uxLabel_UsefulnessQuestion;
		protected TextBox txtUsefulnessQuestion;
		protected Label uxLabel_ShowCommentsTextField;
		protected RadioButtonList uxRadioButtonList_ShowCommentsTextField;
		protected Label uxLabel_Comments;
		protected Button uxButton_Submit;

		protected void Page_Load(System.Object sender, System.EventArgs e)
		{
			// Controls are filled only on the first request; on postbacks they keep the posted
			// values, and reloading here would overwrite the user's edits before the submit
			// handler reads them.
			if (!Page.IsPostBack)
			{
				InitUIComponent(uxRadioButtonList_UseApproval, SysConfig.Knowledge.UseApproval);
				InitUIComponent(uxRadioButtonList_UseRightAnswers, SysConfig.Knowledge.UseRightAnswers);
				InitUIComponent(uxRadioButtonList_EnableFeedback, SysConfig.Knowledge.UseFeedback);
				InitUIComponent(uxRadioButtonList_EnableUsefulness, SysConfig.Knowledge.UseUsefulness);
				InitUIComponent(uxRadioButtonList_ShowCommentsTextField, SysConfig.Knowledge.ShowComments);

				// Index 0 means the feature is on, and the submit handler reads it the same way,
				// so the list must keep its yes item first.
				uxRadioButtonList_UseCustFields.SelectedIndex = SysConfig.Knowledge.UseCustomFields == true ? 0 : 1;
				// Called directly with null arguments, which the handler never reads, so the
				// tab-name controls start enabled or disabled to match the loaded setting.
				uxRadioButtonList_UseCustFields_SelectedIndexChanged(null, null);
				// Shows "Custom" when the stored name is null or empty.
				uxTextBox_CustomFieldTabName.Text = string.IsNullOrEmpty(SysConfig.Knowledge.CustomFieldsTabName) == true ? "Custom" : SysConfig.Knowledge.CustomFieldsTabName;

				// load text boxes
				txtUsefulnessQuestion.Text = SysConfig.Knowledge.UsefulnessQuestion;
				txtCommentsLabel.Text = SysConfig.Knowledge.LabelComments;

				//load check boxes
				if ((SysConfig.Knowledge.RightAnswersSearchOptions & RightAnswersSearchOption.Description) > 0)
				{
					uxCheckBox_SearchOptionsDescription.Checked = true;
				}
				// With categories disabled the box is forced unchecked and hidden, so submit
				// cannot add the Categories flag through it.
				if (SysConfig.Incident.Categories.Enabled)
				{
					if ((SysConfig.Knowledge.RightAnswersSearchOptions & RightAnswersSearchOption.Categories) > 0)
					{
						uxCheckBox_SearchOptionsCategories.Checked = true;
					}
				}
				else
				{
					uxCheckBox_SearchOptionsCategories.Checked = false;
					uxCheckBox_SearchOptionsCategories.Visible = false;
				}
			}
        }

		protected void uxRadioButtonList_UseCustFields_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			uxLabel_CustomFieldTabName.Enabled = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
			uxTextBox_CustomFieldTabName.Enabled = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
		}

		protected void uxButton_Submit_Click(object sender, EventArgs e)
		{
			KnowledgeConfigData knowledgeConfigData = new KnowledgeConfigData();
			// The value "1" stands for yes in each of these lists.
			knowledgeConfigData.UseApproval = uxRadioButtonList_UseApproval.SelectedItem.Value == "1";
			knowledgeConfigData.UseRightAnswers = uxRadioButtonList_UseRightAnswers.SelectedItem.Value == "1";
			knowledgeConfigData.UseFeedback = uxRadioButtonList_EnableFeedback.SelectedValue == "1";
			knowledgeConfigData.useUsefulness = uxRadioButtonList_EnableUsefulness.SelectedValue == "1";
			knowledgeConfigData.usefulnessQuestion = txtUsefulnessQuestion.Text;
			knowledgeConfigData.showCommentsTextbox = uxRadioButtonList_ShowCommentsTextField.SelectedValue == "1";
			knowledgeConfigData.labelCommentsTextBox = txtCommentsLabel.Text;
			knowledgeConfigData.useCustomFields = uxRadioButtonList_UseCustFields.SelectedIndex == 0;
			// A tab name is saved only while custom fields are on; otherwise an empty string is
			// stored.
			knowledgeConfigData.customFieldTabName = uxRadioButtonList_UseCustFields.SelectedIndex == 0 ? uxTextBox_CustomFieldTabName.Text : string.Empty;
			// Description assigns the options, and Categories is ORed onto whatever they then
			// hold: both boxes checked gives Description | Categories, and only Categories gives
			// Categories combined with the new object's initial value.
			if (uxCheckBox_SearchOptionsDescription.Checked)
			{
				knowledgeConfigData.RightAnswersSearchOptions = RightAnswersSearchOption.Description;
			}
			if (uxCheckBox_SearchOptionsCategories.Checked)
			{
				knowledgeConfigData.RightAnswersSearchOptions = knowledgeConfigData.RightAnswersSearchOptions | RightAnswersSearchOption.Categories;
			}

			// The save must come before SysConfig.Refresh, or the refreshed settings would not
			// include the new values that the alert reports as in effect.
			using (ConfigProxyService proxy = new ConfigProxyService())
			{
				proxy.SaveKnowledgeConfigSettings(knowledgeConfigData);
				// Refresh the static properties with the new data
				SysConfig.Refresh();
				// confirm
				Page.ClientScript.RegisterStartupScript(this.GetType(), "confirmSubmitJS", @"<script language=""JavaScript"">alert('Your configuration changes have been saved and will take effect immediately.')</script>");
			}
		}
	}
}
