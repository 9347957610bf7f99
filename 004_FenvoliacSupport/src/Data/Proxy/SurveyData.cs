/*
 * Holds survey records as plain public fields that the survey proxy passes into and out of its
 * stored procedure calls. SurveyData carries a survey's settings and its incident-field display
 * flags, and QuestionData carries one question with an optional image. SurveyRequestData describes
 * a sent request and embeds its survey. SurveyQuestionResponse is one submitted answer, linked to
 * its request, survey and question by id.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class SurveyData
	{
		#region Fields

		public int ID;
		public int ID_Author;
		public int ID_Editor;
		public DateTime DateCreated;
		public DateTime DateExpires;
		public DateTime DateModified;
		public string Title;
		public string Description;
		public bool Active;
		public bool RepAccessible;
		public bool Anonymous;
		public string MessageBody;
		public string MessageSubject;
		public string ExpirationText;
		public bool PendingDeletion;
		public int FrequencyIncident; 
		public int FrequencyDay;
		public string QuestionIDs;
		public string CategoryIDs;
		public bool IncludeIncidentNumber; 
		public bool IncludeIncidentDateCreated; 
		public bool IncludeIncidentDateClosed; 
		public bool IncludeIncidentDescription; 
		public bool IncludeIncidentResoluion; 
		public bool IncludeIncidentCustomerUrl; 
		public bool IncludeIncidentRepUrl; 
		public bool DisplayIncidentFieldsAboveSurvey;
		#endregion
	}
	public class QuestionData
	{
		#region Fields

		public int ID;
		public QuestionType Type;
		public string Label;
		public string Description;
		public bool Required;
		public string Options;
		/// <summary>
		/// The raw image bytes travel with ImageType. Either one can be null when the question has
		/// no image.
		/// </summary>
		public byte[] Image;
		public string ImageType;
		#endregion
	}
	public class SurveyRequestData
	{
		#region Fields

		public int ID;
		public SurveyData Survey;
		public int ID_Recipient;
		public int ID_Sender ;
		public int Method;
		public string UNID;
		public string IncidentNumber;
		public DateTime DateSent;
		public bool PendingDeletion;
		public int ID_Incident;
		#endregion

		#region Constructors
		public SurveyRequestData()
		{
			// The embedded SurveyData is created up front, so a new request's Survey is not null
			// and callers can set Survey.ID directly.
			this.Survey = new SurveyData() ;
		}
		#endregion

	}
	public class SurveyQuestionResponse
	{
		#region Fields

		public int ID;
		public int ID_Request;
		public int ID_Survey;
		public int ID_Question;
		public string Response;
		public DateTime DateSubmitted;
		#endregion
	}
}
