#region Using Directives
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;


using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
#endregion

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// A proxy for dealing with objects and stored procedures related
	/// to surveys.
	/// </summary>
	public class SurveyProxyService : DataProxyService
	{
				#region Fields

		// Query String to get the incidents for InstantSurvey
		protected string _strQueryforClosedIncidents = " SELECT incident.ID AS ID_INCIDENT, NUMBER AS INCIDENT_NUMBER, ID_CUSTOMER AS ID_RECIPIENT, ID_CATEGORY AS ID_CATEGORY " +
													   " FROM cSupport.dbo.INCIDENTS AS incident " +
													   " INNER JOIN cSupport.dbo.INCIDENT_STATUSES AS incidentStatus ON incidentStatus.ID = incident.ID_STATUS "  +
													   " WHERE incidentStatus.TYPE = 2";

		#endregion

		#region Methods
		/// <summary>
		/// Saves the Question record that is passed in
		/// </summary>
		/// <param name="questionData">The SurveyQuestionData object that holds the values of the record that needs to be saved</param>
        /// <param name="removePicture">Whether or not the caller wants to delete the current picture (if there is one) for the question record</param>
		/// <returns>The Question record ID of the record just saved</returns>
        public int SaveQuestion(QuestionData questionData, bool removePicture)
        {
			int rc;

            // skip this section if the caller wants to delete the current 
            //  question picture (aka, the data in the image and image_type columns)
            if (!removePicture)
            {
                // The database wants null if there is no data to save, so we have
                //  to do some special handling to insure we pass a legit null into
                //  the database when we have no data.
                if (questionData.ID > 0 && questionData.ImageType == null)
                {
                    DataSet dsExistingImageData = GetImageforQuestion(questionData.ID);

                    object imageData = dsExistingImageData.Tables[0].Rows[0]["IMAGE"];

                    if (!imageData.Equals(DBNull.Value))
                    {
                        byte[] image = (byte[])imageData;

                        object imageType = dsExistingImageData.Tables[0].Rows[0]["IMAGE_TYPE"];

                        if (imageType != null && imageType != DBNull.Value && !imageType.Equals(string.Empty))
                        {
                            das.AddParameter("@image", ParameterDirection.Input, ParameterType.Image, image.Length, image);
                            das.AddParameter("@imageType", ParameterDirection.Input, ParameterType.NVarChar, 255, imageType);
                        }
                    }
                }
                else
                {
                    int imageLength = 0;
                    if (questionData.Image != null)
                    {
                        imageLength = questionData.Image.Length;
                    }

                    das.AddParameter("@image", ParameterDirection.Input, ParameterType.Image, imageLength, questionData.Image);
                    das.AddParameter("@imageType", ParameterDirection.Input, ParameterType.NVarChar, 255, questionData.ImageType);
                }
            }
			
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, questionData.ID);
			das.AddParameter("@type", ParameterDirection.Input, ParameterType.Int, 4, (int)questionData.Type);
			das.AddParameter("@label", ParameterDirection.Input, ParameterType.NVarChar, 255, questionData.Label);
			das.AddParameter("@description", ParameterDirection.Input, ParameterType.NVarChar, 255, questionData.Description);
			das.AddParameter("@required", ParameterDirection.Input, ParameterType.Bit, 1, questionData.Required);
			das.AddParameter("@choices", ParameterDirection.Input, ParameterType.NVarChar, 2048, questionData.Options);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

            //  Execute the query
            das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.SAVE_QUESTION");
  
             // Return the ID of the row that was inserted.
            das.GetParameterValue("@return", out rc);
			das.ClearParameters();

			return rc;
		}

		/// <summary>
		/// Retrieves the details of all questions
		/// </summary>
		/// <returns>A DataSet containing the details of all questions</returns>
		public DataSet GetAllQuestions()
		{
			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.GET_ALL_QUESTIONS", "QUESTION", out ds);

			// Release the parameters
			das.ClearParameters();
			return ds;
		}


		/// <summary>
		/// Gets a list of all surveys
		/// </summary>
		/// <returns>A DataSet containing a list of all surveys</returns>
		public DataSet GetAllSurveys()
		{
			DataSet ds;

			das.Execute(
				CommandType.StoredProcedure, 
				"cSurvey.dbo.GET_ALL_SURVEYS", 
				"SURVEY", 
				out ds);

			// Releases the parameters
			das.ClearParameters();
			return ds;
		}

		/// <summary>
		/// Gets a list of available surveys that are ready to be sent
		/// </summary>
		/// <returns>A DataSet containing a list of all available surveys</returns>
		public DataSet GetAvailableSurveysforSending()
		{
			DataSet dsSurveys = new DataSet();
			das.Execute(
					CommandType.StoredProcedure, 
					"cSurvey.dbo.GET_AVAILABLE_SURVEYS_FOR_SENDING", 
					"SURVEY", 
					out dsSurveys);

			// Releases the parameters
			das.ClearParameters();
			return dsSurveys;
		}

		/// <summary>
		/// Returns the Last Sent Survey Request for that Survey ID
		/// </summary>
		/// <param name="pintSurveyID"></param>
		/// <returns></returns>
		public DataRow GetLastSentSurveyRequest(int pintSurveyID)
		{
			DataSet dsSurvey = new DataSet();
			DataRow drLastSentSurvey = null;

			if (pintSurveyID > 0)
			{
				string strQuery =	"SELECT TOP 1 * FROM cSurvey.dbo.REQUEST WHERE ID_SURVEY = " + pintSurveyID.ToString() + 
								    " AND METHOD IS NULL "  +
									" ORDER BY ID DESC ";

				das.Execute(CommandType.Text, strQuery, "REQUEST", out dsSurvey);

				if (dsSurvey.Tables.Count > 0 && dsSurvey.Tables["REQUEST"].Rows.Count > 0)
				{
					drLastSentSurvey = dsSurvey.Tables["REQUEST"].Rows[0];
				}
			}

			return drLastSentSurvey;
		}

		/// <summary>
		/// Returns the Survey Request ID based on Request UNID
		/// </summary>
		/// <param name="pstrRequestUNID"></param>
		/// <returns></returns>
		public int GetSurveyRequestIDByUNID(string pstrRequestUNID)
		{
			int rc = -1;

			DataSet dsReq = new DataSet();

			string strQuery;

			try
			{
				if (pstrRequestUNID.Length > 0)
				{
					strQuery = "SELECT ID FROM cSurvey.dbo.REQUEST WHERE UNID = '" + new Guid(pstrRequestUNID).ToString() + "'";
					das.Execute(CommandType.Text, strQuery, "REQUEST", out dsReq);
					if (dsReq != null && dsReq.Tables.Count > 0 && dsReq.Tables[0].Rows.Count > 0)
					{
						rc = Convert.ToInt32(dsReq.Tables[0].Rows[0]["ID"]);
					}
				}
			}
			catch {}
			return rc;
		}

		/// <summary>
		/// Gets a list of the closed Incidents that should have a survey sent to 
		/// the customer, closed at or after the given Offset DateTime.
		/// </summary>
		/// <param name="pdtIncidentClosureDateOffset">The DateTime for the earliest incident closure.</param>
		/// <returns>A DataSet containing a list of all Incidents which should eventually bear survey.</returns>
		public System.Data.DataSet GetNecessaryClosedIncidentsforSurvey(DateTime pdtIncidentClosureDateOffset, int pintSurveyID)
		{
			DataSet ds = null;
			
			if (pdtIncidentClosureDateOffset != DateTime.MinValue && pdtIncidentClosureDateOffset != DateTime.MaxValue)
			{			
				// The parameters
				das.AddParameter("@dateClosed", ParameterDirection.Input, ParameterType.SmallDateTime, 4, pdtIncidentClosureDateOffset);
				string strQuery = _strQueryforClosedIncidents + " AND DT_CLOSED >= @dateClosed";

				// Get the DataSet object of incidents
				das.Execute(CommandType.Text, strQuery, "INCIDENTS", out ds);		
				das.ClearParameters();
			}
			return ds;
		}

		/// <summary>
		/// Gets a list of the Incidents whose number is greater than the one passed in.
		/// </summary>
		/// <returns>A DataSet containing a list of all Incidents whose number is greater than the one given.</returns>
		public System.Data.DataSet GetNecessaryClosedIncidentsforSurvey(string pstrIncidentNumber, int pintSurveyID)
		{
			DataSet ds = null;
			
			das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.NVarChar, 255, pstrIncidentNumber);
			string strQuery = _strQueryforClosedIncidents + " AND ID > ( SELECT ID FROM cSupport.dbo.INCIDENTS WHERE NUMBER = @incidentNumber ) ";

			// Get the DataSet object of incidents
			das.Execute(CommandType.Text, strQuery, "INCIDENTS", out ds);		
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Get the most recently sent survey for the given customer id.
		/// </summary>
		/// <param name="pintSurveyID"></param>
		/// <param name="pintCustomerID"></param>
		/// <returns></returns>
		public DateTime GetCustomerLastSurveySentDate(int pintSurveyID, int pintCustomerID)
		{
			DateTime dtaLastSent = DateTime.MinValue;

			if (pintCustomerID > 0)
			{
				das.AddParameter("@surveyID", ParameterDirection.Input, ParameterType.Int, 0, pintSurveyID);
				das.AddParameter("@customerID", ParameterDirection.Input, ParameterType.Int, 0, pintCustomerID);
				das.AddParameter("@dateSent", ParameterDirection.Output, ParameterType.SmallDateTime);
				das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.GET_LAST_SENT_SURVEY_DATE_FOR_CUSTOMER");
				System.Object dateTemp;
				das.GetParameterValue("@dateSent", out dateTemp);
				das.ClearParameters();
				
				try
				{
					if (!(dateTemp is System.DBNull))
					{
						dtaLastSent = Convert.ToDateTime(dateTemp);
					}
				}
				catch {}
			}

			return dtaLastSent;
		}

		/// <summary>
		/// Get the email address of the given customer.
		/// </summary>
		/// <param name="pintCustomerID">Customer id.</param>
		/// <returns>String</returns>
		public string GetSurveyRecipientEmailAddress(int pintCustomerID)
		{
			string strEMail = string.Empty;

			if (pintCustomerID > 0)
			{
				das.AddParameter("@recipientID", ParameterDirection.Input, ParameterType.Int, 0, pintCustomerID);
				das.AddParameter("@emailAddress", ParameterDirection.Output, ParameterType.NVarChar, 50);
				das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.GET_SURVEY_RECIPIENT_EMAIL");
				das.GetParameterValue("@emailAddress", out strEMail);
				das.ClearParameters();
			}

			return strEMail;
		}


		/// <summary>
		/// Saves the Survey Request Object that is passed in
		/// </summary>
		/// <param name="pobjSurveyRequestData">The SurveyRequestData object that holds the request record that needs to be saved</param>
		public void SaveSurveyRequest(SurveyRequestData pobjSurveyRequestData)
		{
			// Persist the data to the database
			if (pobjSurveyRequestData.ID > 0)
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, pobjSurveyRequestData.ID);
				
			}
			das.AddParameter("@idSurvey", ParameterDirection.Input, ParameterType.Int, 4, pobjSurveyRequestData.Survey.ID);
			 
			if (pobjSurveyRequestData.ID_Recipient != -1)
			{
				das.AddParameter("@idRecipient", ParameterDirection.Input, ParameterType.Int, 4, pobjSurveyRequestData.ID_Recipient);
			}
			
			// Defaults to a value of zero for Method by data agent when pobjSurveyRequestData has its Method value set to '-1'
			if (pobjSurveyRequestData.Method > 0) 
			{
				das.AddParameter("@idSender", ParameterDirection.Input, ParameterType.Int, 4, pobjSurveyRequestData.ID_Sender);
				das.AddParameter("@method", ParameterDirection.Input, ParameterType.Int, 4, pobjSurveyRequestData.Method);
			}
			das.AddParameter("@UNID", ParameterDirection.Input, ParameterType.UniqueIdentifier, 38, new Guid(pobjSurveyRequestData.UNID));
			if (pobjSurveyRequestData.IncidentNumber != string.Empty)
			{
				das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.Char, 10, pobjSurveyRequestData.IncidentNumber);
			}

			das.AddParameter("@dtSent", ParameterDirection.Input, ParameterType.SmallDateTime, 4, pobjSurveyRequestData.DateSent);
			das.AddParameter("@pendingDeletion", ParameterDirection.Input, ParameterType.Bit, 1, pobjSurveyRequestData.PendingDeletion);

			// Save the record
			das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.SAVE_REQUEST");
			das.ClearParameters();
		}		


		/// <summary>
		/// Retrieves the details of a question
		/// </summary>
		/// <param name="id">The ID of the question whose details are required</param>
		/// <returns>A DataSet containing the details of the required question</returns>
		public DataSet GetQuestionDetails(int id)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			DataSet ds;
			das.Execute(
				CommandType.StoredProcedure, 
				"cSurvey.dbo.GET_QUESTION_DETAILS", 
				"QUESTION", 
				out ds);

			// Release the parameters
			das.ClearParameters(); 
			return ds;
		}

        /// <summary>
        /// Saves the Survey record that is passed in
        /// </summary>
        /// <param name="surveyData">The SurveyData object that holds the survey that needs to be saved</param>
        /// <returns>The Survey record ID of the record just saved</returns>
        public int SaveSurvey(SurveyData surveyData)
            {
			int	rc;
			// Persist the data to the database
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, surveyData.ID);
			das.AddParameter("@authorID", ParameterDirection.Input, ParameterType.Int, 4, surveyData.ID_Author);
			das.AddParameter("@editorID", ParameterDirection.Input, ParameterType.Int, 4, surveyData.ID_Editor);
			das.AddParameter("@dateCreated", ParameterDirection.Input, ParameterType.DateTime, 8, surveyData.DateCreated);

			if (!surveyData.DateExpires.Equals(DateTime.MinValue))
			{
				das.AddParameter("@expiryDate", ParameterDirection.Input, ParameterType.DateTime, 8, surveyData.DateExpires);
			}

			das.AddParameter("@modifyDate", ParameterDirection.Input, ParameterType.DateTime, 8, surveyData.DateModified);
			das.AddParameter("@title", ParameterDirection.Input, ParameterType.NVarChar, 256, surveyData.Title);
			das.AddParameter("@description", ParameterDirection.Input, ParameterType.NVarChar, 1024, surveyData.Description);
			das.AddParameter("@active", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.Active);
			 das.AddParameter("@anonymous", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.Anonymous);
			das.AddParameter("@accessibleToRep", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.RepAccessible);
			das.AddParameter("@messageBody", ParameterDirection.Input, ParameterType.Text, 0, surveyData.MessageBody);
			das.AddParameter("@messageSubject", ParameterDirection.Input, ParameterType.NVarChar, 2048, surveyData.MessageSubject);
			das.AddParameter("@expirationText", ParameterDirection.Input, ParameterType.NVarChar, 1024, surveyData.ExpirationText);
			das.AddParameter("@incidentFrequency", ParameterDirection.Input, ParameterType.Int, 4, surveyData.FrequencyIncident);
			das.AddParameter("@dayFrequency", ParameterDirection.Input, ParameterType.Int, 4, surveyData.FrequencyDay);
			das.AddParameter("@surveyQuestionIDs", ParameterDirection.Input, ParameterType.NVarChar, 1024, surveyData.QuestionIDs);
			das.AddParameter("@categoryIDs", ParameterDirection.Input, ParameterType.NVarChar, 256, surveyData.CategoryIDs);
			das.AddParameter("@displayIncNumber", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.IncludeIncidentNumber);
			das.AddParameter("@displayIncDateCreated", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.IncludeIncidentDateCreated);
			das.AddParameter("@displayIncDateClosed", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.IncludeIncidentDateClosed);
			das.AddParameter("@displayIncDescription", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.IncludeIncidentDescription);
			das.AddParameter("@displayIncReslotion", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.IncludeIncidentResoluion);
			das.AddParameter("@displayIncCustUrl", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.IncludeIncidentCustomerUrl);
			das.AddParameter("@displayIncRepUrl", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.IncludeIncidentRepUrl);
			das.AddParameter("@displayIncFieldsAboveSurvey", ParameterDirection.Input, ParameterType.Bit, 1, surveyData.DisplayIncidentFieldsAboveSurvey);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			
			// Save the record
			das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.SAVE_SURVEY");

			// Return the ID of the row that was inserted.
			das.GetParameterValue("@return", out rc);
			das.ClearParameters();

			if (rc == -10001)
			{
				string strMessage = string.Format(CultureInfo.CurrentCulture, "A survey with the title \"{0}\" already exists.", surveyData.Title);
				throw new DuplicateEntryException( strMessage );
			}

			return rc;
		}



		/// <summary>
		/// Retrieves the details of a survey
		/// </summary>
		/// <param name="id">The ID of the survey whose details are required</param>
		/// <returns>A DataSet containing the details of the required survey</returns>
		public DataSet GetSurvey(int id)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			DataSet ds;
			das.Execute(
				CommandType.StoredProcedure, 
				"cSurvey.dbo.GET_SURVEY", 
				"SURVEY", 
				out ds);

			// Release the parameters
			das.ClearParameters(); 

			return ds;
		}

		/// <summary>
		/// Gets all the available Surveys by passing in the Request UNID
		/// </summary>
		/// <param name="pstrRequestUNID">Survey Request GUID</param>
		/// <returns>A DataSet containing the details of the Survey</returns>
		public DataSet GetSurvey(string pstrRequestUNID)
		{
			DataSet dsSurvey = new DataSet();

			try
			{
				das.AddParameter("@UNID", ParameterDirection.Input, ParameterType.UniqueIdentifier, 38, new Guid(pstrRequestUNID));

				// Start the reader
				das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.GET_SURVEY", "SURVEY", out dsSurvey);

				// Release the parameters
				das.ClearParameters(); 

			}
			catch {}
			return dsSurvey;
		}

		/// <summary>
		/// Deletes the specified question
		/// </summary>
		/// <param name="id">The ID of the question that needs to be deleted</param>
		public void DeleteQuestion(int id)
		{
			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
				das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.DELETE_QUESTION");
			}
			catch {}
			// A delete that fails (a record still in use) leaves its @id behind otherwise, and the next
			// call on this service would send two.
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes the specified survey
		/// </summary>
		/// <param name="id">The ID of the survey that needs to be deleted</param>
		public void DeleteSurvey(int id)
		{
			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
				das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.DELETE_SURVEY");
			}
			catch	{}
			// A delete that fails (a record still in use) leaves its @id behind otherwise, and the next
			// call on this service would send two.
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Gets the list of all the questions for a particular survey
		/// </summary>
		/// <param name="pintSurveyID"></param>
		/// <returns></returns>
		public DataSet GetQuestionsforSurvey(int pintSurveyID)
		{
			DataSet ds = new DataSet();

			try
			{
				if (pintSurveyID > 0)
				{
					das.AddParameter("@idSurvey", ParameterDirection.Input, ParameterType.Int, 4, pintSurveyID);

					// Start the reader
					das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.GET_QUESTIONS_FOR_SURVEY", "QUESTION", out ds);

					// Release the parameters
					das.ClearParameters(); 
				}
			}
			catch {}
			return ds;
		}

		public DataSet GetQuestionsforSurvey(string pstrRequestUNID)
		{
			DataSet ds = new DataSet();

			if (pstrRequestUNID != string.Empty)
			{
				das.AddParameter("@requestUNID", ParameterDirection.Input, ParameterType.UniqueIdentifier, 38, new Guid(pstrRequestUNID));

				// Start the reader
				das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.GET_QUESTIONS_RESPONSES_FOR_REQUEST", "QUESTION", out ds);

				// Release the parameters
				das.ClearParameters(); 
			}
			return ds;
		}

		/// <summary>
		/// Gets the image for a particular question
		/// </summary>
		/// <param name="pintQuestionID"></param>
		/// <returns></returns>
		public DataSet GetImageforQuestion(int pintQuestionID)
		{
			DataSet ds = new DataSet();

			if (pintQuestionID > 0)
			{
				das.AddParameter("@questionID", ParameterDirection.Input, ParameterType.Int, 4, pintQuestionID);

				// Start the reader
				das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.GET_IMAGE_FOR_QUESTION", "QUESTION", out ds);

				// Release the parameters
				das.ClearParameters(); 
			}
			return ds;
		}

		// Saves a survey response
		public void SaveSurveyResponse(System.Collections.ArrayList pobjQuestionResponses, int pintSurveyID, string pstrRequestUNID, DateTime dtSubmitted)
		{
			int RequestID = GetSurveyRequestIDByUNID(pstrRequestUNID);

			if (pintSurveyID > 0 && RequestID > 0 && pobjQuestionResponses.Count > 0 && dtSubmitted != DateTime.MinValue && dtSubmitted != DateTime.MaxValue)
			{
				for (int i = 0; i < pobjQuestionResponses.Count; i++)
				{
					// Persist the data to the database
					das.AddParameter("@idRequest", ParameterDirection.Input, ParameterType.Int, 4, RequestID );
					das.AddParameter("@idSurvey", ParameterDirection.Input, ParameterType.Int, 4, pintSurveyID );
					das.AddParameter("@idQuestion", ParameterDirection.Input, ParameterType.Int, 4, ((SurveyQuestionResponse)pobjQuestionResponses[i]).ID_Question );
					das.AddParameter("@response", ParameterDirection.Input, ParameterType.NVarChar, 2048, ((SurveyQuestionResponse)pobjQuestionResponses[i]).Response );
					das.AddParameter("@dtSubmitted", ParameterDirection.Input, ParameterType.DateTime, 4, dtSubmitted); 

					// Save the record
					das.Execute(CommandType.StoredProcedure, "cSurvey.dbo.SAVE_RESPONSE");
					das.ClearParameters();
				}
			}
		}

        /// <summary>
		/// Gets a list of uncategorical active surveys
		/// </summary>
		/// <returns>A DataSet containing a list of uncategorical active surveys</returns>
		public DataSet GetUncategorizedSurveys()
		{
            DataSet ds = null;

            string strQuery = "Select ID,TITLE , DESCRIPTION FROM cSurvey.dbo.SURVEY WHERE ACTIVE = 1 AND REP_ACCESSIBLE = 1 " +
                " AND PENDING_DELETION = 0 " +
                " AND ISNULL( DT_EXPIRE, '06/06/2079' )  > CURRENT_TIMESTAMP" +
                           " AND ID NOT IN (SELECT ID_SURVEY FROM cSurvey.dbo.SURVEY_CATEGORIES)";

            das.Execute(CommandType.Text, strQuery, "SURVEY", out ds);

            return ds;
		}



        /// <summary>
		/// Gets a list of the surveys for the category that is passed in.
        /// Also displays surveys for the parent categories.
        /// E.g.: If the category passed in is the third level ( grand grand child category)
        /// then its surveys will be displayed, also the surveys of parent categories i.e. 
        /// for grand child and child of the parent category wll be displayed.
		/// </summary>
		/// <returns>A DataSet containing a list of surveys of a Category passed in</returns>
		public DataSet GetSurveysForaCategory(int categoryID)
		{
			DataSet ds;

			CategoryProxyService cproxy = null;
			DataSet ancestryDs;

			try
			{
				cproxy = new CategoryProxyService();
				ancestryDs = cproxy.GetCategoryAncestory(categoryID);
			}
			finally
			{
				cproxy.Dispose();
			}

			DataTable dt = ancestryDs.Tables[0];

			int i = 0;

			for( i = 0; i < dt.Rows.Count; i++)
			{
				int currentID = int.Parse(dt.Rows[i][0].ToString());
                das.AddParameter("@catID" + (i+1), ParameterDirection.Input, ParameterType.Int, 4, currentID);

				if (currentID == categoryID)
				{
					break;
				}
			}
            
			das.Execute(
				CommandType.StoredProcedure, 
				"cSurvey.dbo.GET_SURVEYS_FOR_A_CATEGORY", 
				"SURVEY", 
				out ds);
			das.ClearParameters();

			return ds;
		}


		/// <summary>
		/// Gets a list of the categories for the survey that is passed in.
		/// </summary>
		/// <returns>A DataSet containing a list of category Ids of the Survey passed in</returns>
		public DataSet GetCategoriesforSurvey(int pintSurveyID)
		{
			DataSet ds = new DataSet();
			string strQuery = " SELECT ID_CATEGORY FROM cSurvey.dbo.SURVEY_CATEGORIES WHERE ID_SURVEY = " + pintSurveyID.ToString();
			das.Execute(CommandType.Text, strQuery, "SURVEY_CATEGORIES", out ds);

			return ds;
		}

		/// <summary>
		/// Deletes a list of surveys whose UNIDs are passed in.
		/// </summary>
		/// <param name="surveyUNIDs">List of survey UNIDs.</param>
		public void DeleteSurveyResponse(System.Collections.ArrayList surveyUNIDs)
		{
			// Building an int array with UNIDs to int ID_REQUESTS. Better performance than using a single query.
			int[] surveyRequestIDs = new int[surveyUNIDs.Count];
			for (int i = 0; i < surveyUNIDs.Count; i++)
			{
				surveyRequestIDs[i] = GetSurveyRequestIDByUNID(surveyUNIDs[i].ToString());
			}

			StringBuilder queryBuilder = new StringBuilder();
			string strQueryDeleteResponse = "DELETE FROM cSurvey.dbo.RESPONSE WHERE ID_REQUEST = {0};";		
			string strQueryDeleteRequest = "UPDATE cSurvey.dbo.REQUEST SET PENDING_DELETION=1 WHERE ID = {0};";
			
			for (int i=0; i<surveyRequestIDs.Length; i++)
			{
				queryBuilder.Append(string.Format(strQueryDeleteResponse, surveyRequestIDs[i].ToString()));
				queryBuilder.Append(string.Format(strQueryDeleteRequest,  surveyRequestIDs[i].ToString()));
			}
			
			if (queryBuilder.Length > 0)
			{
				das.Execute(CommandType.Text, queryBuilder.ToString());
			}
		}


		/// <summary>
		/// Deletes the Requests of a list of surveys whose iRequestID are passed in.
		/// </summary>
		public void DeleteSurveyRequest(System.Collections.ArrayList surveyIDs)
		{
			StringBuilder strQuery = new StringBuilder();
			string strDeleteStmt = "UPDATE cSurvey.dbo.REQUEST SET PENDING_DELETION=1 WHERE ID = {0};";

			// Building the Query string. Better performance than using cursors.
			foreach(string iRequestID in surveyIDs)
			{
				strQuery.Append( string.Format(strDeleteStmt, int.Parse(iRequestID, CultureInfo.InvariantCulture)));
			}

			if (strQuery.Length > 0)
			{
				das.Execute(CommandType.Text, strQuery.ToString());
			}
		}

		/// <summary>
		/// Get DataSet of SurveyData for the 9.5 Upgrade vbscript
		/// </summary>
		public List<SurveyData> GetSurveysFor95Upgrade()
		{
			DataSet ds = null;
			
			string strQuery = @"SELECT [ID],[DESCRIPTION],[MESSAGE_BODY],[EXPIRATION_TEXT] FROM cSurvey.dbo.[SURVEY] 
WHERE [DESCRIPTION] LIKE '%ImageHandler.ashx?path=%'
OR [MESSAGE_BODY] LIKE '%ImageHandler.ashx?path=%'
OR [EXPIRATION_TEXT] LIKE '%ImageHandler.ashx?path=%'";

			das.Execute(CommandType.Text, strQuery, "SURVEY", 300, out ds);

			das.ClearParameters();

			SurveyData surveyData = null;
			List<SurveyData> surveyList = new List<SurveyData>();

			if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(ds))
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					surveyData = new SurveyData();
					surveyData.ID = (int)dr["ID"];
					surveyData.Description = dr["DESCRIPTION"].ToString();
					surveyData.MessageBody = dr["MESSAGE_BODY"].ToString();
					surveyData.ExpirationText = dr["EXPIRATION_TEXT"].ToString();
					
					surveyList.Add(surveyData);					
				}
			}

			return surveyList;
		}

		/// <summary>
		/// Updates the Survey record with the new Service Online path
		/// </summary>
		public void SaveSurveyFor95Upgrade(SurveyData surveyData)
		{
			string strQuery = @"UPDATE cSurvey.dbo.[SURVEY] SET [DESCRIPTION] = @description, [MESSAGE_BODY] = @messageBody, [EXPIRATION_TEXT] = @expirationText WHERE [ID] = @id";
			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, surveyData.ID);
				das.AddParameter("@description", ParameterDirection.Input, ParameterType.NVarChar, 1024, surveyData.Description);
				das.AddParameter("@messageBody", ParameterDirection.Input, ParameterType.Text, 0, surveyData.MessageBody);
				das.AddParameter("@expirationText", ParameterDirection.Input, ParameterType.NVarChar, 1024, surveyData.ExpirationText);

				das.ExecuteScalar(CommandType.Text, strQuery);
			}
			finally
			{
				das.ClearParameters();
			}
		}
		#endregion
	}
}
