/*
 * Drives the dialog that adds, edits or deletes a survey question, and also serves the question's
 * stored image. With RenderQuestionImage=True in the query string, the page writes the image bytes
 * with their stored content type and stops. Otherwise the first request fills the form through
 * DisplayExistingQuestion and may make it read-only, while postbacks restore the question id from
 * the hidden txtID into m_intID for the save and delete handlers. Each call creates its own
 * SurveyProxyService and disposes it in finally. Setting boolCloseWindow to True signals the
 * client script to close the dialog.
 */
using System;
using System.Web;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;


namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
	/// <summary>
	/// Summary description for EditSurveyQuestion.
	/// </summary>
	public class EditSurveyQuestion : LicensedPageBase
	{
        #region Init
		/// <summary>
		/// Initializes the OnInit event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		override protected void OnInit(System.EventArgs e)
		{
			// Handlers are attached before base.OnInit, so Page_Load is wired before the page
			// raises Load.
			InitializeComponent();
			base.OnInit(e);
		}
		/// <summary>
		/// Initializes the designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSave.ServerClick += new System.EventHandler(this.btnSave_ServerClick);
			this.btnDelete.ServerClick += new System.EventHandler(this.btnDelete_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
		}
        #endregion

		#region HTML Elements

		protected HtmlGenericControl idDeleteButton;
		protected HtmlInputButton btnSubmit;
		protected Label lblQuestion;
		protected Label lblDetailedDescription;
		protected Label lblRequired;
		protected RadioButtonList rbRequired;
		protected Label lblType;
		protected DropDownList ddlType;
		protected Label lblOptions;
		protected TextBox txtOptions;
		protected HtmlInputButton btnSave;
		protected TextBox txtQuestion;
		protected TextBox tbDetailedDescription;
		protected HtmlInputHidden txtID;
		protected HtmlInputButton btnDeleteEntry;
		protected HtmlInputButton btnCancel;
		protected HtmlInputHidden boolShowWarning;
		protected HtmlInputButton btnDelete;
		protected HtmlInputHidden boolCloseWindow;
		protected HtmlInputHidden boolPictureRemoved;
		protected Label Label1;
		protected HtmlImage imgQuestionPicture;
		protected HtmlGenericControl enableImageBrowseDiv;
		protected HtmlInputFile txtFile;
		/// <summary>
		/// Id of the question for this request; it stays 0 for a new question and is restored from
		/// txtID on every postback.
		/// </summary>
		private int m_intID;

        #endregion

		#region Events
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Image Loading code. Sets the src of image to self when being displayed on the front-end.
			if (Request.QueryString["RenderQuestionImage"] != null)
			{
				// Only the exact text "True" (bool.TrueString) selects the image path; any other
				// value falls through to the normal form.
				string str = Request.QueryString["RenderQuestionImage"].ToString();
				if (str.Equals(bool.TrueString))
				{
					SurveyProxyService proxyService = null;
					// In image mode the ID query value must be present and numeric.
					int ID = int.Parse(Request.QueryString["ID"]);
					try
					{
						proxyService = new SurveyProxyService();
						DataSet ds = proxyService.GetImageforQuestion(ID);
						// When there is no row or IMAGE is null, nothing is written and the
						// response carries no body.
						if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(ds))
						{
							DataRow row = ds.Tables[0].Rows[0];
							if (!row.IsNull("IMAGE"))
							{
								byte[] file = (byte[])row["IMAGE"];
								// IMAGE_TYPE holds the upload's content type saved by
								// btnSave_ServerClick, so the browser receives the original image
								// type.
								Response.ContentType = row["IMAGE_TYPE"].ToString();
								Response.BinaryWrite(file);
							}
						}
					}
					finally
					{
						if (proxyService != null)
						{
							proxyService.Dispose();
						}
					}
					// Returning here skips all form setup, whether or not an image was written.
					return;
				}
			}


		
			// This is why variable m_intID is taken out from the method DisplayExistingQuestion and set here
			if (this.Page.IsPostBack)
			{

				if (txtID.Value != "" )
				{
					// On postback only the id is restored; the controls keep their posted values,
					// so the form is not reloaded.
					m_intID = int.Parse(txtID.Value);
				}
				return;
			}


			// Logic for Show Existing Question Page when user clicks on edit link on
			//DetailedQuestionDescription.aspx
			string idvalue =  Request.QueryString["ID"];
			// Without an ID the dialog adds a new question, so the delete button is hidden.
			if(idvalue != null)
			{
				// An ID of "0" leaves m_intID at 0 and txtID untouched but still calls
				// DisplayExistingQuestion.
				if (idvalue != null && idvalue != "0")
				{
					txtID.Value = idvalue;
					m_intID = int.Parse(idvalue);
				}

				this.DisplayExistingQuestion(m_intID);
			}
			else
			{
				idDeleteButton.Visible = false;
			}

		}

		/// <summary>
		/// Builds a QuestionData from the form and optionally reads an uploaded image, rejecting
		/// files over 1 MB or without an image content type. It normalizes the options text, saves
		/// through the proxy and writes the returned id back to txtID.
		/// </summary>
		private void btnSave_ServerClick(object sender, System.EventArgs e)
		{
			// This is common for both add question and edit question ie both for creating a new question
			// and editing existing question
			QuestionData questionData = new QuestionData();
			if (txtID.Value != "" || txtID.Value != "0")
				questionData.ID = m_intID;

			questionData.Label = txtQuestion.Text;
			questionData.Description = tbDetailedDescription.Text;
			// A required-choice value of "1" means the question is required.
			questionData.Required = (rbRequired.SelectedItem.Value=="1");
			questionData.Type = (QuestionType)int.Parse(ddlType.SelectedItem.Value);
			
			// Save Image related details in database
			if ( (Request.Files.Count>0) && (!Request.Files[0].FileName.Equals(string.Empty)) )
			{
				System.Web.HttpPostedFile hpf = Request.Files[0];
				// The buffer is sized from ContentLength, so it holds the whole declared upload.
				byte[] b = new byte[hpf.ContentLength];
				System.IO.Stream Stream = hpf.InputStream;
				Stream.Read(b, 0, hpf.ContentLength);
				questionData.Image = b;
				questionData.ImageType = hpf.ContentType;
				
				// If size of image is greater than 1MB don't log in Database.
				if (hpf.ContentLength > 1048576)
				{
					// The limit 1048576 is 1024 × 1024 bytes; a larger file stops the save before
					// anything is sent to the proxy.
					string str = "<script type=\"text/javascript\" language=javascript>alert('Make sure that the size of image is less than 1 MB.')</script>";
					this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Invalid File Format", str);
					return;
				}

				// The content type is lowercased first, so "Image/PNG" passes as well as
				// "image/png".
				if (!hpf.ContentType.ToLower().StartsWith("image/"))
				{
					string str = "<script type=\"text/javascript\" language=javascript>alert('Make sure that image file has a valid format.')</script>";
					this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Invalid File Format", str);
					return;
				}
			}
			else
			{
				// With no file uploaded ImageType is null, and the picture is deleted only when
				// boolPictureRemoved asks for it.
				questionData.ImageType = null;
			}
		
			// SC00007373 - Multiple trailing commas and spaces between individual options - Error received.
			// Actually, this problem occurs only when user enters options for a QuestionType.QuestionTypeChoices.
			string chickenoptions = txtOptions.Text;
			// Multi-line input turns each CRLF into a comma; single-line input drops the spaces
			// around commas. Example: "Red , Green, Blue" becomes "Red,Green,Blue", and
			// "Red\r\nGreen" becomes "Red,Green".
			if (chickenoptions.IndexOf("\n") >= 0)
			{
				chickenoptions =  chickenoptions.Replace("\r\n", ",");
			}
			else
			{
				chickenoptions = chickenoptions.Replace(" , ", ",");
				chickenoptions = chickenoptions.Replace(", ", ",");
				chickenoptions = chickenoptions.Replace(" ,", ",");
			}
			questionData.Options = chickenoptions;

			SurveyProxyService proxyService = null;

			try
			{
				proxyService = new SurveyProxyService();
				bool deletePicture = false;
				// Only the text "True" in the hidden field asks SaveQuestion to remove the stored
				// picture.
				if (boolPictureRemoved.Value.Equals(bool.TrueString))
				{
					deletePicture = true;
				}

				int savedID = proxyService.SaveQuestion(questionData, deletePicture);
				// Storing the returned id in txtID lets later postbacks restore it into m_intID.
				txtID.Value = savedID.ToString();
			}
			finally
			{
				if (proxyService != null)
				{
					proxyService.Dispose();
				}

			}

			// This has to be set to true for close window event to happen. cSupport_Surveys_DetailedQuestionDescription.js
			// checks for value within this variable to determine whether to redirect
			this.boolCloseWindow.Value = bool.TrueString;
		}

		/// <summary>
		/// Expects table 0 to hold the question's fields, table 1 USED_IN_RESPONSE and table 2
		/// USED_IN_SURVEY, each with at least one row. With the edit setting off, use anywhere
		/// makes the form read-only; with it on, use in a response only raises the warning flag.
		/// </summary>
		private void DisplayExistingQuestion(int id)
		{	
			// These variables determine whether the question entered by the user should be
			// editable or viewable only.
			// Question is used in survey - No way for updating this question
			// Question is used in survey response - question can be updated if pref has been checked 
			// else again no way for updating question

			SurveyProxyService proxyService = null;
			try
			{
				proxyService = new SurveyProxyService();
				DataSet ds = proxyService.GetQuestionDetails(id);

				txtQuestion.Text = ds.Tables[0].Rows[0]["LABEL"].ToString();
				tbDetailedDescription.Text= ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();

				if ( (bool) ds.Tables[0].Rows[0]["REQUIRED"])
				{
					rbRequired.SelectedIndex = 0;
				}
				else
				{
					rbRequired.SelectedIndex=1;
				}

				this.SetSelectedListItem(ddlType, ds.Tables[0].Rows[0]["TYPE"].ToString() );
				// Stored choices are comma-separated without spaces; ", " is shown here, and save
				// strips it back to ",".
				txtOptions.Text = ds.Tables[0].Rows[0]["CHOICES"].ToString().Replace(",", ", "); // To fix issue SC00009799

				// The image source points back to this page in image mode, which Page_Load serves
				// from the stored bytes.
				imgQuestionPicture.Src = Request.Path + "?RenderQuestionImage=True&ID=" + txtID.Value;
				string imageType = ds.Tables[0].Rows[0]["IMAGE_TYPE"].ToString();
				// A non-empty IMAGE_TYPE means a picture exists, so it is shown along with a
				// Remove Image link that calls enableImageBrowse.
				if (imageType!=null && !imageType.Equals(string.Empty))
				{
					imgQuestionPicture.Style["display"] = "inline";
					string str = "<a style='FONT-SIZE: 8pt; FONT-FAMILY: tahoma, arial' href='javascript:enableImageBrowse()' >Remove Image</a>";
					this.enableImageBrowseDiv.InnerHtml = str;
				}
				else
				{
					imgQuestionPicture.Style["display"] = "none";
				}

				bool usedInResponse; 
				// If question has been used in one or more responses
				if (ds.Tables[1].Rows[0]["USED_IN_RESPONSE"].ToString().Equals("1"))
				{
					usedInResponse=true;
				}
				else
				{
					usedInResponse=false;
				}

				// If question is used in one or more surveys.
				bool usedInSurvey; 
				if (ds.Tables[2].Rows[0]["USED_IN_SURVEY"].ToString().Equals("1"))
				{
					usedInSurvey=true;
				}
				else
				{
					usedInSurvey=false;
				}

				// If the system setting to allow editing of survey questions has been turned on.
				bool systemSettingForEdit= SysConfig.Survey.QuestionEditEnabled;

				// If the system setting for editing is turned off, you need to check as follows
				// If question has been used [in surveys or responses] - The form is read only.
				if (!systemSettingForEdit)
				{
					if ((usedInSurvey || usedInResponse))
					{
						MakeFormReadOnly();
					}
				}
				// if the system setting for editing is true and
				// usedInResponse is also true, form is editable but warning will be provided.
				if ((usedInResponse)  && (systemSettingForEdit!=false) )
				{
					// The value is written as bool.TrueString or bool.FalseString text for the
					// client script to read.
					boolShowWarning.Value=bool.TrueString;
				}
				else
				{
					boolShowWarning.Value=bool.FalseString;
				}

			}
			finally
			{
				if (proxyService != null)
				{
					proxyService.Dispose();
				}
			}

		}

		/// <summary>
		/// Locks every editable field and hides the delete and save controls. The cancel button is
		/// relabelled OK, and the Remove Image link is replaced by an empty anchor.
		/// </summary>
		private void MakeFormReadOnly()
		{
			// This makes the entire form read only for existing questions.
			this.txtQuestion.ReadOnly = true;
			this.tbDetailedDescription.ReadOnly = true;
			this.rbRequired.Enabled = false;
			this.ddlType.Enabled = false;
			this.txtOptions.ReadOnly = true;
			this.idDeleteButton.Style["display"] = "none";
			this.btnSave.Style["display"] = "none";
			this.btnCancel.Value = "OK";
			string str = "<a style='FONT-SIZE: 8pt; FONT-FAMILY: tahoma, arial' href='javascript:enableImageBrowse()' ></a>";
			this.enableImageBrowseDiv.InnerHtml = str;
		}

		/// <summary>
		/// Clears the current selection before selecting the match, because a DropDownList fails to
		/// render with more than one item selected. When there is no match, nothing is selected
		/// explicitly.
		/// </summary>
		private void SetSelectedListItem (ListControl control, string itemValueToSelect)
		{
			// This sets the selected item as that particular question belongs to QuestionType X

			ListItem result = control.Items.FindByValue(itemValueToSelect);
			control.SelectedItem.Selected = false;
			if (result != null)
			{
				result.Selected = true;
			}
		}

		/// <summary>
		/// Deletes the question whose id Page_Load restored into m_intID from txtID, then sets
		/// boolCloseWindow so the dialog closes.
		/// </summary>
		private void btnDelete_ServerClick(object sender, EventArgs e)
		{
			SurveyProxyService proxyService = null;
			try
			{
				proxyService = new SurveyProxyService();
				proxyService.DeleteQuestion(m_intID);
			}
			finally
			{
				if (proxyService != null)
				{
					proxyService.Dispose();
				}
			}
			boolCloseWindow.Value = bool.TrueString;
		}
		#endregion
	}
}
