/*
 * Edits one survey in a tabbed dialog that covers general details, distribution intervals and
 * categories, the invitation message, the chosen questions, and which incident fields appear
 * alongside the survey. On the first load it fills the full question list. When an ID query value
 * is present, it also loads that survey's data set: table 0 holds the survey row, table 1 its
 * questions and table 2 its categories. The survey id is kept in the hidden txtID field and copied
 * into m_intID by Page_Load on each postback, before the save and delete handlers run. Saving
 * gathers every tab into a SurveyData, writes it, stores the returned id, tells the opener to
 * reload and, for a preview save, opens the survey client page.
 */
using System;
using System.Data;
using System.Text;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
	/// <summary>
	/// Summary description for editsurvey.
	/// </summary>
	public class EditSurvey : LicensedPageBase
	{
        protected HtmlForm frmEditSurvey;
        protected ScriptManager ScriptManager;
        #region control declarations
        // General tab
        protected Web.UI.Common.userControls.ExpandField uxExpandField;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected Telerik.Web.UI.RadPageView uxPageViewDetails;
        protected Label lblTitle;
		protected TextBox txtTitle;
        protected Telerik.Web.UI.RadSpell uxRadSpell_txtTitle;
        protected Label lblDescription;
        protected ImageButton imgSpellBody;
        protected Label lblCreatedBy;
        protected Literal ltlCreatedBy;
		protected Label lblDateCreated;
        protected Literal ltlDateCreated;
		protected Label lblModifiedBy;
        protected Literal ltlModifiedBy;
		protected Label lblDateModified;
        protected Literal ltlDateModified;
        protected Label lblActive;
		protected HtmlInputCheckBox chkActive;
        protected Label lblAvailableToRep;
        protected HtmlInputCheckBox chkAvailableToRep;
        protected Label lblExpireDate;
		protected TextBox txtExpireDate;
		protected HtmlImage DatePicker;
		protected Label lblAnonymous;
        protected HtmlInputCheckBox chkAnonymous;
        
        protected Label lblExpireMessage;
        protected ImageButton ImageButton1;

        // Distribution tab
        protected Telerik.Web.UI.RadPageView uxPageViewDistribution;
		protected HtmlTable uxTable_Categories;
        protected Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.CustomerManagement.MultiCategorySelector uxMultiCategorySelect;
        protected TextBox txtIncidentSurveyInterval;
  		protected TextBox txtCustomerSurveyInterval;
        
        // Message tabb
        protected Telerik.Web.UI.RadPageView uxPageViewMessage;
        protected Label lblSubject;
        protected TextBox txtSurveyMessageSubject;
        protected Label lblBody;

        // Questions  tab
        protected Telerik.Web.UI.RadPageView uxPageViewQuestions;
		protected Web.UI.WebControls.Section questionsSection;
		protected ListBox lbAllQuestions;
		protected Web.UI.WebControls.Section selectedQuestionsSection;
		protected ListBox lbSelectedQuestions;

        // Incident fields tab
        protected Telerik.Web.UI.RadPageView uxPageViewIncidentFields;
        protected Label uxLabel_IncludeFields;
        protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_IncludeFields;
        protected Label uxLabel_Position;
        protected DropDownList uxDropDownList_Position;
        /// <summary>
        /// Items 0 to 6 correspond in order to the columns for incident number, date created, date
        /// closed, description, resolution, rep URL and customer URL, both when loading and when
        /// saving.
        /// </summary>
        protected CheckBoxList uxCheckBoxList_FieldsToInclude;

        // Buttons
		protected HtmlInputButton btnSave;
		protected HtmlGenericControl idDeleteButton;
		protected HtmlInputButton btnDelete;
		protected HtmlInputButton btnSubmit;
		protected HtmlInputButton btnDeleteEntry;

        // Hidden Fields
		protected HtmlInputHidden txtID;
        /// <summary>
        /// The raw value of this field is handed to SurveyData.QuestionIDs unchanged on save.
        /// </summary>
        protected HtmlInputHidden txtSelectedQuestionIDs;
        /// <summary>
        /// When this holds "true", the save is treated as a preview: the dialog stays open and the
        /// survey client page is opened. It is reset to "false" after the preview.
        /// </summary>
        protected HtmlInputHidden boolIsPreviewSave;
        
        protected HiddenField uxHiddenFieldSelectedCategories;

        // Text editors
        protected Common.userControls.FENVOLIAEditor gwieDescription;
        protected Common.userControls.FENVOLIAEditor gwieExpiration;
        protected Common.userControls.FENVOLIAEditor gwieMailBody;
        #endregion
        /// <summary>
        /// Holds the survey id for the current request. It stays 0 until set from the query string,
        /// from txtID on postback, or from the id that the save returns.
        /// </summary>
        private int m_intID;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Postback handlers such as save and delete rely on m_intID, so it is restored here
			// from the hidden field; if the field is empty, m_intID stays 0.
			if(Page.IsPostBack)
			{
				// get the ID first
				if(txtID.Value != "")
				{
					m_intID = Int32.Parse(txtID.Value);
				}
			}
			else
			{
				// The full question list is bound first, so that DisplayExistingSurvey can then
				// remove the questions the survey already uses.
				DisplayQuestionsInQuestionTab();
				
				string strID = Request.QueryString["ID"];

				// An ID of "0" leaves txtID unset and m_intID at 0, yet still reaches
				// DisplayExistingSurvey with 0; any other value is stored and parsed first, and
				// Int32.Parse throws on non-numeric text.
				if(strID != null)
				{
					// The returned ID is a String not int.
					// So even if we pass zero it must be parsed in order to know whether the 
					// querystring returned zero!
					if(strID != null && strID != "0")
					{
						// display survey
						txtID.Value = strID;
                        m_intID = Int32.Parse(strID);
					}
					DisplayExistingSurvey(m_intID);
				}
				else
				{
					// With no ID in the query string the dialog is creating a new survey, so there
					// is nothing to delete yet.
					idDeleteButton.Visible = false;
				}

                // Support for Incident Categories.
                uxTable_Categories.Visible = SysConfig.Incident.Categories.Enabled;
			}
		}

        /// <summary>
        /// Display all questions in Questions tab.
        /// </summary>
		private void DisplayQuestionsInQuestionTab()
		{
			using (SurveyProxyService SurveyProxy = new SurveyProxyService())
			{
				DataSet Questions = SurveyProxy.GetAllQuestions();
				// The sort is set on the table's default view, which is what the list box binds
				// to, so options appear ordered by label.
				Questions.Tables[0].DefaultView.Sort = "LABEL ASC";
				lbAllQuestions.DataSource = Questions.Tables[0].DefaultView;
				lbAllQuestions.DataTextField = "LABEL";
				lbAllQuestions.DataValueField = "ID";
				lbAllQuestions.DataBind();

                // reformat the listbox
                foreach (ListItem lbRow in lbAllQuestions.Items)
                {
                    // Each option gets a title attribute equal to its text, so browsers show the
                    // full label as a tooltip.
                    lbRow.Attributes.Add("title", lbRow.Text);
                }
			}
		}


		// View
		private void DisplayExistingSurvey(Int32 id)
		{
			DataSet dstSurvey = null;

			using (SurveyProxyService SurveyProxy = new SurveyProxyService())
			{
				dstSurvey = SurveyProxy.GetSurvey(id);
			}

			// Only the first row of table 0 is used; if the survey returns no rows, this indexing
			// throws.
			DataRow drwSurvey = dstSurvey.Tables[0].Rows[0];
			
			// view page header
			txtTitle.Text = drwSurvey["TITLE"].ToString();
            gwieDescription.Html = drwSurvey["DESCRIPTION"].ToString();
			ltlCreatedBy.Text = drwSurvey["AUTHOR_NAME"].ToString();
			ltlModifiedBy.Text = drwSurvey["EDITOR_NAME"].ToString();
            ltlDateCreated.Text = DateFormatter.FormatDate((DateTime)drwSurvey["DT_CREATED"]);
            ltlDateModified.Text = DateFormatter.FormatDate((DateTime)drwSurvey["DT_MODIFIED"]);
            
            chkActive.Checked = false;

            // The check box is ticked only when the column's text equals Boolean.TrueString
            // ("True"); any other text, including an empty value from a null column, leaves it
            // unticked.
            if (drwSurvey["ACTIVE"].ToString().Equals(Boolean.TrueString))
            {
				chkActive.Checked = true;
			}

            chkAvailableToRep.Checked = false;

            if (drwSurvey["REP_ACCESSIBLE"].ToString().Equals(Boolean.TrueString))
            {
				chkAvailableToRep.Checked = true;
			}
			
			// format expire date
			string strExpireDate = drwSurvey["DT_EXPIRE"].ToString();

			// This keeps only the text before the first space, which removes the time part from
			// the DateTime string.
			if(strExpireDate != null && !strExpireDate.Equals(string.Empty))
			{
				txtExpireDate.Text = strExpireDate.Substring(0, strExpireDate.IndexOf(" ")); // strip off the time
			}

			// A null ANONYMOUS column is shown as unticked.
			if ( !(drwSurvey["ANONYMOUS"] is DBNull) )
				chkAnonymous.Checked = Convert.ToBoolean(drwSurvey["ANONYMOUS"]);
			else
				chkAnonymous.Checked = false;

			gwieExpiration.Html = drwSurvey["EXPIRATION_TEXT"].ToString();
						 

			// view email tab
			txtSurveyMessageSubject.Text = drwSurvey["MESSAGE_SUBJECT"].ToString();
            gwieMailBody.Html = drwSurvey["MESSAGE_BODY"].ToString();

			// An interval of -1 is stored to mean "not set" and is displayed as an empty box;
			// btnSave_ServerClick turns an empty box back into -1.
			if (drwSurvey["FREQUENCY_INCIDENT"].ToString().Equals("-1"))
			{
				txtIncidentSurveyInterval.Text = "";
			}
			else
			{
				txtIncidentSurveyInterval.Text = drwSurvey["FREQUENCY_INCIDENT"].ToString();
			}

			if (drwSurvey["FREQUENCY_DAY"].ToString().Equals("-1"))
			{
				txtCustomerSurveyInterval.Text = string.Empty;
			}
			else
			{
				txtCustomerSurveyInterval.Text = drwSurvey["FREQUENCY_DAY"].ToString();
			}

            // View Incident Fields tab
            bool boolValue;
            // This becomes true if any of the seven incident-field flags below is true, and it
            // then decides which include option is selected.
            bool boolTemp = false;

            // Conditional ListItem Selection
            if (!(drwSurvey["DISPLAY_INC_FIELDS_ABOVE_SURVEY"] is DBNull))
            {
                // A null position column leaves index 0 selected, the same position that
                // btnSave_ServerClick saves when incident fields are not included.
                uxDropDownList_Position.ClearSelection();
                // Display Before?
                if (Convert.ToBoolean(drwSurvey["DISPLAY_INC_FIELDS_ABOVE_SURVEY"]))
                {
                    uxDropDownList_Position.Items[0].Selected = true;
                }
                else
                {
                    uxDropDownList_Position.Items[1].Selected = true;
                }
            }
            else // default
            {
                uxDropDownList_Position.Items[0].Selected = true;
            }

            // Conditional ListItem Selection
            // Incident Number - 0
            if (!(drwSurvey["DISPLAY_INC_NUMBER"] is DBNull))
            {
                // For each flag, a null column counts as unselected and does not change boolTemp.
                boolValue = Convert.ToBoolean(drwSurvey["DISPLAY_INC_NUMBER"]);

                uxCheckBoxList_FieldsToInclude.Items[0].Selected = boolValue;

                boolTemp = boolTemp || boolValue;
            }
            else // default
            {
                uxCheckBoxList_FieldsToInclude.Items[0].Selected = false;
            }

            // Incident Date Created - 1
            if (!(drwSurvey["DISPLAY_INC_DT_CREATED"] is DBNull))
            {
                boolValue = Convert.ToBoolean(drwSurvey["DISPLAY_INC_DT_CREATED"]);

                uxCheckBoxList_FieldsToInclude.Items[1].Selected = boolValue;

                boolTemp = boolTemp || boolValue;
            }
            else // default
            {
                uxCheckBoxList_FieldsToInclude.Items[1].Selected = false;
            }

            // Incident Date Closed - 2
            if (!(drwSurvey["DISPLAY_INC_DT_CLOSED"] is DBNull))
            {
                boolValue = Convert.ToBoolean(drwSurvey["DISPLAY_INC_DT_CLOSED"]);

                uxCheckBoxList_FieldsToInclude.Items[2].Selected = boolValue;

                boolTemp = boolTemp || boolValue;
            }
            else // default
            {
                uxCheckBoxList_FieldsToInclude.Items[2].Selected = false;
            }

            // Incident Description - 3
            if (!(drwSurvey["DISPLAY_INC_DESC"] is DBNull))
            {
                boolValue = Convert.ToBoolean(drwSurvey["DISPLAY_INC_DESC"]);

                uxCheckBoxList_FieldsToInclude.Items[3].Selected = boolValue;

                boolTemp = boolTemp || boolValue;
            }
            else // default
            {
                uxCheckBoxList_FieldsToInclude.Items[3].Selected = false;
            }

            // Incident Resolution - 4
            if (!(drwSurvey["DISPLAY_INC_RES"] is DBNull))
            {
                boolValue = Convert.ToBoolean(drwSurvey["DISPLAY_INC_RES"]);

                uxCheckBoxList_FieldsToInclude.Items[4].Selected = boolValue;

                boolTemp = boolTemp || boolValue;
            }
            else // default
            {
                uxCheckBoxList_FieldsToInclude.Items[4].Selected = false;
            }

            // Incident Rep Web Site - 5
            if (!(drwSurvey["DISPLAY_INC_REP_URL"] is DBNull))
            {
                boolValue = Convert.ToBoolean(drwSurvey["DISPLAY_INC_REP_URL"]);

                uxCheckBoxList_FieldsToInclude.Items[5].Selected = boolValue;

                boolTemp = boolTemp || boolValue;
            }
            else // default
            {
                uxCheckBoxList_FieldsToInclude.Items[5].Selected = false;
            }

            // Incident Customer Portal - 6
            if (!(drwSurvey["DISPLAY_INC_CUST_URL"] is DBNull))
            {
                boolValue = Convert.ToBoolean(drwSurvey["DISPLAY_INC_CUST_URL"]);

                uxCheckBoxList_FieldsToInclude.Items[6].Selected = boolValue;

                boolTemp = boolTemp || boolValue;
            }
            else // default
            {
                uxCheckBoxList_FieldsToInclude.Items[6].Selected = false;
            }

            // For example, if only the description flag is true, boolTemp is true and the first
            // include option is selected; if all seven are false or null, the second option is
            // selected.
            if (boolTemp)
            {
                uxRadioButtonList_IncludeFields.Items[0].Selected = true;
                uxRadioButtonList_IncludeFields.Items[1].Selected = false;
            }
            else
            {
                uxRadioButtonList_IncludeFields.Items[0].Selected = false;
                uxRadioButtonList_IncludeFields.Items[1].Selected = true;
            }


			// Populate Selected Questions
			DataTable dtblSelectedQuestions;

			dtblSelectedQuestions = dstSurvey.Tables[1];
			lbSelectedQuestions.DataSource = dtblSelectedQuestions.DefaultView;
			lbSelectedQuestions.DataTextField = "LABEL";
			lbSelectedQuestions.DataValueField = "ID";
			lbSelectedQuestions.DataBind();

            // reformat the listbox
            foreach (ListItem lbRow in lbSelectedQuestions.Items)
            {
                lbRow.Attributes.Add("title", lbRow.Text);
            }
            
			// Every question already on the survey is removed from the full list, so each question
			// appears in only one of the two boxes.
			ListItem lstItem ;
			for (int index=0; index < dtblSelectedQuestions.Rows.Count; index++)
			{
				lstItem = lbAllQuestions.Items.FindByValue(dtblSelectedQuestions.Rows[index]["ID"].ToString());
				lbAllQuestions.Items.Remove(lstItem);
			}

            // Selected Categories
            string strCategories = string.Empty;

            DataTable dtblSelectedCategories = dstSurvey.Tables[2];

            for (int i = 0; i < dtblSelectedCategories.Rows.Count; i++)
            {
                // Each category id is followed by a comma, so for ids 3 and 7 the string becomes
                // "3,7,".
                strCategories += string.Format("{0},", dtblSelectedCategories.Rows[i][0].ToString());
            }

            uxMultiCategorySelect.SelectedCategoryIDs = strCategories;
		}


		protected void btnSave_ServerClick(object sender, System.EventArgs e)
		{
			SurveyData surveyData = new SurveyData();  

			// let's work our way down the data flow

			// Database Table Fields

			// general info page
			if(txtID.Value != "" || txtID.Value != "0")
			{
				 surveyData.ID = m_intID;
			}

			// The title is read as the raw posted form value under the key "txtTitle", not through
			// the TextBox control.
			surveyData.Title = Request.Form["txtTitle"];
            surveyData.Description = gwieDescription.Html;

			// The author is recorded only when the hidden id is empty or "0", meaning a new
			// survey; the editor is set on every save.
			if (txtID.Value == "0" || txtID.Value.Equals(string.Empty))
			{
				surveyData.ID_Author = CurrentRepProxyService.SupportRepresentative.Identifier;
			}

			surveyData.ID_Editor = CurrentRepProxyService.SupportRepresentative.Identifier; 
			
			DateTime dtTemp;

			// An existing survey keeps its creation date, parsed back from the displayed text and
			// passed through WorldTimeZone.Convert with the rep's time zone and the local time
			// zone.
			if (txtID.Value == "0" || txtID.Value.Equals(string.Empty) )
			{
				surveyData.DateCreated = DateTime.Now;
			}
			else
			{
				dtTemp = DateTime.Parse(ltlDateCreated.Text);
				surveyData.DateCreated = WorldTimeZone.Convert(CurrentRepProxyService.TimeZone, WorldTimeZone.LocalTimeZone, dtTemp);
			}
			
			surveyData.DateModified = DateTime.Now;
			surveyData.Active = chkActive.Checked;
            surveyData.RepAccessible = chkAvailableToRep.Checked;
			// Only the date part is kept; empty or unparsable text lands in the catch and is saved
			// as DateTime.MinValue.
			try
			{
				surveyData.DateExpires = DateTime.Parse(txtExpireDate.Text).Date; // get only the date
			}
			catch
			{
				surveyData.DateExpires = DateTime.MinValue;
			}
			surveyData.Anonymous = chkAnonymous.Checked;
            surveyData.ExpirationText = gwieExpiration.Html;

            // Distribution tab
			if(!txtIncidentSurveyInterval.Text.Equals(string.Empty))
			{
				surveyData.FrequencyIncident = Int32.Parse(txtIncidentSurveyInterval.Text);
			}
			else
			{
				surveyData.FrequencyIncident = -1;
			}

			if(!txtCustomerSurveyInterval.Text.Equals(string.Empty))
			{
				surveyData.FrequencyDay = Int32.Parse(txtCustomerSurveyInterval.Text);
			}
			else
			{
				surveyData.FrequencyDay = -1;
			}

			// message tab
			surveyData.MessageSubject = txtSurveyMessageSubject.Text;
			surveyData.MessageBody = gwieMailBody.Html;

			// questions tab
			surveyData.QuestionIDs = txtSelectedQuestionIDs.Value;

            // selected categories
            surveyData.CategoryIDs = SysConfig.Incident.Categories.Enabled ? uxMultiCategorySelect.SelectedCategoryIDs : string.Empty;

            // If we are including incident fields.
            if (uxRadioButtonList_IncludeFields.SelectedValue == "1")
            {
                surveyData.IncludeIncidentNumber = uxCheckBoxList_FieldsToInclude.Items[0].Selected;
                surveyData.IncludeIncidentDateCreated = uxCheckBoxList_FieldsToInclude.Items[1].Selected;
                surveyData.IncludeIncidentDateClosed = uxCheckBoxList_FieldsToInclude.Items[2].Selected;
                surveyData.IncludeIncidentDescription = uxCheckBoxList_FieldsToInclude.Items[3].Selected;
                surveyData.IncludeIncidentResoluion = uxCheckBoxList_FieldsToInclude.Items[4].Selected;
                surveyData.IncludeIncidentRepUrl = uxCheckBoxList_FieldsToInclude.Items[5].Selected;
                surveyData.IncludeIncidentCustomerUrl = uxCheckBoxList_FieldsToInclude.Items[6].Selected;
                // A position value of "0" means the fields go above the survey; any other value
                // means they go below.
                surveyData.DisplayIncidentFieldsAboveSurvey = uxDropDownList_Position.SelectedValue == "0" ? true : false;
            }
            else
            {
                surveyData.IncludeIncidentNumber = false;
                surveyData.IncludeIncidentDateCreated = false;
                surveyData.IncludeIncidentDateClosed = false;
                surveyData.IncludeIncidentDescription = false;
                surveyData.IncludeIncidentResoluion = false;
                surveyData.IncludeIncidentRepUrl = false;
                surveyData.IncludeIncidentCustomerUrl = false;
                surveyData.DisplayIncidentFieldsAboveSurvey = true;
            }

			// Instantiate new DataProxy
			using (SurveyProxyService SurveyProxy = new SurveyProxyService())
			{
				// Now update the record
                try
                {
                    // SaveSurvey returns the survey's id, which is written to txtID so that later
                    // postbacks, such as delete or another save, act on the same record.
                    txtID.Value = SurveyProxy.SaveSurvey(surveyData).ToString();

                    //need to get the ID from the hidden field for subsequent calls to DisplayExisting
                    m_intID = Int32.Parse(txtID.Value);

                    // The preview flag is passed through EncodeScriptString before being placed
                    // inside the quoted script argument.
                    ScriptManager.RegisterStartupScript(this, GetType(), "reloadParentForm", "reloadParentForm('" + EncodeScriptString(boolIsPreviewSave.Value) + "');", true);

                    // if the user clicked the preview button then the popup shouldn't close.
                    if (boolIsPreviewSave.Value == "true")
                    {
                        // open the survey
                        if (SysConfig.Global.SurveyClientURL.Trim().Length > 0)
                        {
                            // The configured client URL is trimmed and placed directly before
                            // "Default.aspx?ID=", followed by the saved id.
                            ScriptManager.RegisterStartupScript(
                                this, 
                                GetType(), 
                                "openSurveyPreview", 
                                "cSupport.openWindow('" + SysConfig.Global.SurveyClientURL.Trim() + "Default.aspx?ID=" + txtID.Value + "', 795,558, 'winSurveyPreview', false, false, false, false, false, false, false);", 
                                true);
                        }

                        // After a preview save the dialog stays open, so the survey is reloaded
                        // and the delete button shown. The flag is then reset so the next save is
                        // a normal one.
                        DisplayExistingSurvey(m_intID);
                        idDeleteButton.Visible = true;
                        boolIsPreviewSave.Value = "false";
                    }

                    // refresh question page
                    DisplayQuestionsInQuestionTab();
                    // The full question list is rebound before the survey is redisplayed, so the
                    // already-selected questions are removed from the fresh list again.
                    DisplayExistingSurvey(m_intID);
                }
                catch (Fenvolia.Exceptions.DuplicateEntryException dbex)
                {
                    // Apostrophes in the message are first replaced with %27, which
                    // EncodeScriptString passes through; the client-side unescape turns them back
                    // into apostrophes before the alert is shown.
                    ScriptManager.RegisterClientScriptBlock(
                        this,
                        GetType(),
                        "duplicateEntryJS",
                        "alert(unescape('" + EncodeScriptString(dbex.Message.Replace("'", "%27")) + "'))",
                        true);
                }
            }
		}

		/// <summary>
		/// The delete uses m_intID as restored from txtID in Page_Load; when txtID is empty, the id
		/// passed is 0.
		/// </summary>
		protected void btnDelete_ServerClick(object sender, System.EventArgs e)
		{
			// Instantiate new DataProxy
			using (SurveyProxyService SurveyProxy = new SurveyProxyService())
			{
				// Now update the record
				SurveyProxy.DeleteSurvey(m_intID);
			}
            // Unlike the save path, the opener is reloaded without a preview argument.
            ScriptManager.RegisterStartupScript(this, GetType(), "reloadParentForm", "reloadParentForm();", true);

		}

		private static string EncodeScriptString(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}

			StringBuilder builder = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == ',' || c == '-' || c == '_' || c == '%')
				{
					builder.Append(c);
				}
				else
				{
					builder.Append("\\u").Append(((int)c).ToString("x4"));
				}
			}
			return builder.ToString();
		}
	}
}
