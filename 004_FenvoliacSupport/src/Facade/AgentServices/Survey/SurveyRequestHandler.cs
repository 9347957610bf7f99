/*
 * Sends customer satisfaction survey emails, either one request at a time or as a batch over every
 * survey the survey proxy reports as available. The batch path takes the closed incidents since a
 * survey's last send, or since its activation. It drops incidents outside the survey's categories,
 * thins them by the incident frequency and checks each customer's day interval, then hands each
 * request to the single-request path. That path resolves recipient addresses, fills tags in the
 * subject and body, mails an HTML message, optionally writes audit history and saves the request.
 * All methods share one survey proxy created in the constructor and released by Dispose.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Text;
using System.Collections;
using System.Web;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Utilities;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Facade.AgentServices.Survey
{
	public class SurveyRequestHandler : IDisposable
	{
		/// <summary>
		/// The single placeholder fills both the href and the visible link text, so the survey URL
		/// is shown as-is.
		/// </summary>
		private const string VIEW_SURVEY_LINK = "<a href=\"{0}\" target=_blank>{0}</a>";

		/// <summary>
		/// Created by the constructor and used by every data call here; Dispose releases it, so the
		/// handler cannot be used after disposal.
		/// </summary>
		protected Fenvolia.cSupport.Data.Proxy.SurveyProxyService m_objSurveyProxy;

		public SurveyRequestHandler()
		{
			m_objSurveyProxy = new SurveyProxyService();
		}

		/// <summary>
		/// Sends one survey email; when the recipient lookup returns an empty string, nothing is
		/// mailed, audited or saved.
		/// </summary>
		public void Send(Fenvolia.cSupport.Data.Proxy.SurveyRequestData pobjSurveyRequestData, bool pbRecordAuditHistory)
		{
			StringBuilder stbBody = new StringBuilder ("<html><body>");
			
			string strMessageSubject = pobjSurveyRequestData.Survey.MessageSubject;
			pobjSurveyRequestData.Survey.MessageSubject.Remove(0, pobjSurveyRequestData.Survey.MessageSubject.Length);
			string strRecipientAddress = m_objSurveyProxy.GetSurveyRecipientEmailAddress(pobjSurveyRequestData.ID_Recipient);
			if (!strRecipientAddress.Equals(string.Empty))
			{
				MailMessage objMessage = new MailMessage();

                objMessage.From = new MailAddress(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);

                // Allow for multiple outbound email addresses to send to
                string[] arrEmails = strRecipientAddress.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string strEmail in arrEmails)
                {
                    objMessage.To.Add(new MailAddress(strEmail));
                }
				
                stbBody.Append(pobjSurveyRequestData.Survey.MessageBody);
				// CR-LF pairs are stripped from the template body, so only explicit HTML markup
				// sets its line layout.
				stbBody.Replace("\r\n","");
				pobjSurveyRequestData.Survey.MessageBody.Remove(0, pobjSurveyRequestData.Survey.MessageBody.Length);
				stbBody.Append("</body></html>");

				// The UNID must be set before any ReplaceTagsWithValues call, because the survey
				// link tag is built from it; the value is an upper-case GUID wrapped in braces.
				pobjSurveyRequestData.UNID = "{" + System.Guid.NewGuid().ToString().ToUpper() + "}";
				pobjSurveyRequestData.DateSent = System.DateTime.Now;

                objMessage.Subject = ReplaceTagsWithValues(pobjSurveyRequestData, strMessageSubject);
				objMessage.IsBodyHtml = false;
				
				// The plain Body is the tag-filled HTML passed through EmailService.StripHTML,
				// while the alternate views carry the same HTML as text/html, one in UTF-8 and one
				// in the default encoding.
				objMessage.Body = EmailService.StripHTML(ReplaceTagsWithValues(pobjSurveyRequestData, stbBody.ToString()));
				AlternateView htmlView = AlternateView.CreateAlternateViewFromString(ReplaceTagsWithValues(pobjSurveyRequestData, stbBody.ToString()), System.Text.Encoding.UTF8, "text/html");
				objMessage.AlternateViews.Add(htmlView);

				AlternateView defaultView = AlternateView.CreateAlternateViewFromString(ReplaceTagsWithValues(pobjSurveyRequestData, stbBody.ToString()), System.Text.Encoding.Default, "text/html");;
				objMessage.AlternateViews.Add(defaultView);

                EmailService.SendEmail(objMessage);

				// Audit history is written before the anonymous reset below, so a customer audit
				// entry still refers to the real recipient.
				if (pbRecordAuditHistory)
				{
					AddAuditHistory(pobjSurveyRequestData);
				}

				//revert to anonymous if anonymous
				if (pobjSurveyRequestData.Survey.Anonymous)
				{
					// -1 is set only after mailing and auditing, so the saved request does not
					// carry the recipient ID of an anonymous survey.
					pobjSurveyRequestData.ID_Recipient = -1;
				}
				
				m_objSurveyProxy.SaveSurveyRequest(pobjSurveyRequestData);
			}
		}

		/// <summary>
		/// Batch entry point: walks the SURVEY table and, for each survey with qualifying
		/// incidents, sends one request per surviving incident, always with audit history.
		/// </summary>
		public void Send()
		{
			DataSet dsOpenClosedIncidents = new DataSet();
			int intSurveyIncrement = -1;
			int intCustomerID = -1;
			int intIncidentID = -1;
			int intSurveyID = -1;
			string strIncidentNumber = string.Empty;

			dsOpenClosedIncidents = m_objSurveyProxy.GetAvailableSurveysforSending();
			
			if (Fenvolia.cSupport.Data.Proxy.DataProxyService.DataSetContainsRows(dsOpenClosedIncidents))
			{
				foreach(DataRow drSurvey in dsOpenClosedIncidents.Tables["SURVEY"].Rows )
				{
					DataSet dsClosedIncidentforSurvey = new DataSet();
					// Incidents since the last send, or since activation if none was sent; an
					// unusable date leaves an empty DataSet and the survey is skipped.
					dsClosedIncidentforSurvey = GetNecessaryIncidentsforSurvey(drSurvey);
					if (Fenvolia.cSupport.Data.Proxy.DataProxyService.DataSetContainsRows(dsClosedIncidentforSurvey))
					{
						DataSet dsSurveyCategories = m_objSurveyProxy.GetCategoriesforSurvey(ConvertToInteger(drSurvey["ID"]));
						if(Fenvolia.cSupport.Data.Proxy.DataProxyService.DataSetContainsRows(dsSurveyCategories))
						{
							// Removes incidents whose category is not under any of the survey's
							// categories; a survey with no categories keeps every incident.
							DetermineCategoryMembership(dsClosedIncidentforSurvey, dsSurveyCategories);
						}

						// Example: FREQUENCY_INCIDENT 3 with 7 incidents keeps the 3rd and 6th, so
						// two surveys go out; with only 2 incidents the survey is skipped. A value
						// of 1, 0 or -1 (null) keeps every incident.
						intSurveyIncrement = ConvertToInteger(drSurvey["FREQUENCY_INCIDENT"]);
						if (intSurveyIncrement > 1)
						{
							//if not at threshold, move to next survey
							if (dsClosedIncidentforSurvey.Tables[0].Rows.Count < intSurveyIncrement)
							{
								continue;
							}

							FilterRowsOnlyAtInterval(dsClosedIncidentforSurvey, intSurveyIncrement);
						}

						// A positive FREQUENCY_DAY limits each customer to one survey per that
						// many days; zero, or -1 from a null, applies no per-customer limit.
						int intSurveyDayInterval = ConvertToInteger(drSurvey["FREQUENCY_DAY"]);
						foreach (DataRow drClosedIncident in dsClosedIncidentforSurvey.Tables[0].Rows)
						{
							intCustomerID = ConvertToInteger(drClosedIncident["ID_RECIPIENT"]);
							intIncidentID = ConvertToInteger(drClosedIncident["ID_INCIDENT"]);
							intSurveyID = ConvertToInteger(drSurvey["ID"]);
							strIncidentNumber = ConvertToString(drClosedIncident["INCIDENT_NUMBER"]);

							if (intSurveyDayInterval > 0)
							{
								if (!EvaluateCustomerInterval(intSurveyID, intCustomerID, intSurveyDayInterval))
								{
									continue;
								}
							}
							else if (intSurveyIncrement < 1)
							{
								//no survey interval - no customer interval - one send per incident
							}

							//IF WE GOT THIS FAR WE SEND A SURVEY
							SurveyRequestData objSurveyRequestData = new SurveyRequestData();
							objSurveyRequestData.Survey.ID = ConvertToInteger(drSurvey["ID"]);
							objSurveyRequestData.Survey.Title = ConvertToString(drSurvey["TITLE"]);
							objSurveyRequestData.Survey.MessageSubject = ConvertToString(drSurvey["MESSAGE_SUBJECT"]);
							objSurveyRequestData.Survey.MessageBody = ConvertToString(drSurvey["MESSAGE_BODY"]);
							objSurveyRequestData.ID_Incident = intIncidentID;
							objSurveyRequestData.ID_Recipient = intCustomerID;
							// Only a null or the exact text "False" (the string form of false)
							// marks the survey non-anonymous; any other stored value counts as
							// anonymous.
							if (drSurvey.IsNull("ANONYMOUS") || drSurvey["ANONYMOUS"].ToString().Equals(false.ToString()))
							{
								objSurveyRequestData.Survey.Anonymous = false;
							}
							else 
							{
								objSurveyRequestData.Survey.Anonymous = true;
							}
							
							
							objSurveyRequestData.IncidentNumber = strIncidentNumber;
							
							Send(objSurveyRequestData, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Picks the start date for the incident lookup: DT_SENT of the last sent request if that
		/// row has it, otherwise the survey's DT_ACTIVATED. A MinValue or MaxValue date, where
		/// MinValue also results from a failed conversion, leaves the DataSet empty instead of
		/// falling back to the other date.
		/// </summary>
		protected DataSet GetNecessaryIncidentsforSurvey(DataRow pdrSurvey)
		{
			DataSet dsIncidents = new DataSet();
			int intSurveyID = ConvertToInteger(pdrSurvey["ID"]);
			DataRow drLastSends = m_objSurveyProxy.GetLastSentSurveyRequest(ConvertToInteger(pdrSurvey["ID"]));

			//TEST LAST SENDS
			if (drLastSends != null && drLastSends.ItemArray.Length > 0 && !drLastSends.IsNull("DT_SENT"))
			{
				DateTime datLastSend = ConvertToDateTime(drLastSends["DT_SENT"]);
				if (!datLastSend.Equals(DateTime.MinValue) && !datLastSend.Equals(DateTime.MaxValue))
				{
					dsIncidents = m_objSurveyProxy.GetNecessaryClosedIncidentsforSurvey(datLastSend, intSurveyID);
				}
			}
			//DOES NOT HAVE A PAST SEND
			else
			{
				//use survey activation date
				DateTime datActivated = ConvertToDateTime(pdrSurvey["DT_ACTIVATED"]);
				if (datActivated != DateTime.MinValue && datActivated != DateTime.MaxValue)
				{
					dsIncidents = m_objSurveyProxy.GetNecessaryClosedIncidentsforSurvey(datActivated, intSurveyID);
				}
			}
			return dsIncidents;
		}

		/// <summary>
		/// True when the customer never received this survey (MinValue) or when at least
		/// pintInterval whole days have passed since the last one. TimeSpan.Days truncates, so with
		/// interval 7 a send 6 days 23 hours ago gives 6 and returns false.
		/// </summary>
		protected bool EvaluateCustomerInterval(int pintSurveyID, int pintCustomerID, int pintInterval)
		{
			bool blnContinue = false;
			DateTime datLastSent = m_objSurveyProxy.GetCustomerLastSurveySentDate(pintSurveyID, pintCustomerID);
			if (datLastSent != DateTime.MinValue)
			{
				TimeSpan tsDays = DateTime.Now.Subtract(datLastSent);
				if (tsDays.Days >= pintInterval)
				{
					blnContinue = true;
				}
			}
			else
			{
				blnContinue = true;
			}
			return blnContinue;
		}

		/// <summary>
		/// Keeps every pintInterval-th row of Tables[0] and deletes the rest. Trace for interval 3:
		/// the counter starts at 3 and intNextInterval at 1; rows 1 and 2 are deleted, row 3
		/// matches and the counter becomes 6, rows 4 and 5 are deleted, row 6 is kept. Intervals of
		/// 1 or less, or a null or empty set, leave the data untouched.
		/// </summary>
		protected void FilterRowsOnlyAtInterval(DataSet pdsSource, int pintInterval)
		{
			//*** NOTE: assumes dataset destination is Tables[0]
			if (pintInterval > 1 && pdsSource != null && pdsSource.Tables.Count > 0 && pdsSource.Tables[0].Rows.Count > 0)
			{
				int intNextInterval = 1;
				int intCounter = pintInterval;
				foreach (DataRow drRow in pdsSource.Tables[0].Rows)
				{
					if (intCounter == intNextInterval)
					{
						intCounter = intCounter + pintInterval;
					}
					else
					{
						drRow.Delete();
					}

					intNextInterval++;
				}

				// AcceptChanges removes the rows marked deleted, so later loops see only the kept
				// rows.
				pdsSource.Tables[0].AcceptChanges();
			}
		}

		/// <summary>
		/// Deletes incidents from Tables[0] unless one of the survey's ID_CATEGORY values appears
		/// in the ancestry of the incident's category. Results are cached per incident category,
		/// with hashMatched holding categories known to qualify and hashMissed those known not to,
		/// so once a category is decided its ancestry is not fetched again.
		/// </summary>
		protected void DetermineCategoryMembership(DataSet pdsClosedIncidents, DataSet pdsSurveyCategories)
		{
			int intIncidentCategoryID = -1;
			int intSurveyCategoryID = -1;
			bool blnAllowSend = false;
			SortedList hashMatched = new SortedList();
			SortedList hashMissed = new SortedList();

			using(CategoryProxyService objCategoryProxy = new CategoryProxyService())
			{
				DataSet dsCategories = objCategoryProxy.GetCategoriesHierarchy(false);
				if (DataProxyService.DataSetContainsRows(dsCategories))
				{
					foreach (DataRow drIncident in pdsClosedIncidents.Tables[0].Rows)
					{
						intIncidentCategoryID = ConvertToInteger(drIncident["ID_CATEGORY"]);
						// A category already in hashMatched keeps its incident without further
						// checks.
						if (!hashMatched.ContainsKey(intIncidentCategoryID))
						{
							if (!hashMissed.ContainsKey(intIncidentCategoryID))
							{
						
								DataSet dsAncestors = new DataSet();
								dsAncestors = objCategoryProxy.GetCategoryAncestory(dsCategories, intIncidentCategoryID);
								// If the ancestry lookup returns no rows, the incident is kept and
								// its category is not cached, so it is looked up again for the
								// next incident with that category.
								if (DataProxyService.DataSetContainsRows(dsAncestors))
								{
									foreach (DataRow drSurveyCategory in pdsSurveyCategories.Tables[0].Rows)
									{
										intSurveyCategoryID = ConvertToInteger(drSurveyCategory["ID_CATEGORY"]);
										// Select on the ancestry table matches the survey category
										// by ID; the first match is enough to keep the incident.
										if (dsAncestors.Tables[0].Select("ID = " + intSurveyCategoryID).Length > 0)
										{
											blnAllowSend = true;
											hashMatched.Add(intIncidentCategoryID, intSurveyCategoryID);
											break;
										}
									}
									if (!blnAllowSend)
									{
										drIncident.Delete();							
										if (!hashMissed.ContainsKey(intIncidentCategoryID))
										{
											hashMissed.Add(intIncidentCategoryID, intSurveyCategoryID);
										}
									}
									else
									{
										// Reset so the next uncached category starts as not
										// allowed.
										blnAllowSend = false;
									}
								}
							}
							else
							{
								drIncident.Delete();
							}
						}
					}

					dsCategories.Dispose();
				}

				// Runs even when the hierarchy is empty, committing any deletions made above.
				pdsClosedIncidents.Tables[0].AcceptChanges();
			}
		}

		/// <summary>
		/// Writes one audit entry owned by the sender: an incident entry when the request has an
		/// incident number, otherwise a customer entry for the recipient. A Method above zero is
		/// worded as a manual send, anything else as system generated.
		/// </summary>
		protected void AddAuditHistory(SurveyRequestData pobjSurveyRequestData)
		{
			string strEntryValue = string.Empty;
			if (pobjSurveyRequestData.Method > 0)
			{
				strEntryValue = " Manually sent \"" + pobjSurveyRequestData.Survey.Title + "\" survey to customer.";
			}
			else
			{
				strEntryValue = " System generated \"" + pobjSurveyRequestData.Survey.Title + "\" survey sent to customer.";
			}

			if (pobjSurveyRequestData.IncidentNumber != string.Empty)
			{
				IncidentAuditHistory objEntry = new IncidentAuditHistory(0, new IncidentAuditHistoryLoadSpan(true));
				objEntry.CreatedDate = DateTime.Now;
				objEntry.Entry = strEntryValue;
				SupportRepresentativeLoadSpan objOwnerSpan = new SupportRepresentativeLoadSpan(false);
				objOwnerSpan.DisplayName.Load = true;
				objEntry.Owner = new SupportRepresentative(pobjSurveyRequestData.ID_Sender, objOwnerSpan);
				objEntry.IncidentNumber = pobjSurveyRequestData.IncidentNumber;
				
				IncidentAuditHistoryService.Save(objEntry);
			}
			else
			{
				CustomerAuditHistory objEntry = new CustomerAuditHistory(0, new CustomerAuditHistoryLoadSpan(true));
				objEntry.CreatedDate = DateTime.Now;
				objEntry.Entry = strEntryValue;
				SupportRepresentativeLoadSpan objOwnerSpan = new SupportRepresentativeLoadSpan(false);
				objOwnerSpan.DisplayName.Load = true;
				objEntry.Owner = new SupportRepresentative(pobjSurveyRequestData.ID_Sender, objOwnerSpan);
				CustomerLoadSpan objCustomerSpan = new CustomerLoadSpan(false);
				objCustomerSpan.DisplayName.Load = true;
				objEntry.Customer = new Customer(pobjSurveyRequestData.ID_Recipient, objCustomerSpan);
				
				CustomerAuditHistoryService.Save(objEntry);
			}
		}

		/// <summary>
		/// Fills tags in subject or body text. The survey link is replaced first, then the
		/// correspondence proxy fills its tags from the incident number, recipient and incident
		/// IDs; the proxy is disposed in finally even if replacement throws. Empty input skips both
		/// steps, but newline conversion and HTML decoding below still run.
		/// </summary>
		private string ReplaceTagsWithValues (SurveyRequestData pobjSurveyRequestData, string pstrMailText)
		{
			if (!pstrMailText.Equals(string.Empty))
			{
				CorrespondenceProxyService objCorresProxy = null;
				try
				{
					//email content does not allow for survey link, handle separately
					if(pstrMailText.IndexOf("&lt;surveylink&gt;") != -1)
					{
						
						// The tag is matched in its encoded form, so this must happen before the
						// HtmlDecode at the end, which would turn it into a literal <surveylink>.
						pstrMailText = pstrMailText.Replace("&lt;surveylink&gt;", GetSurveyLinkValue(pobjSurveyRequestData.UNID));
					}	
					objCorresProxy = new CorrespondenceProxyService();
					pstrMailText = objCorresProxy.ReplaceTagsWithValues(pstrMailText, pobjSurveyRequestData.IncidentNumber, pobjSurveyRequestData.ID_Recipient, pobjSurveyRequestData.ID_Incident);
				}
				finally
				{
					if (objCorresProxy != null)
					{
						objCorresProxy.Dispose();
					}
				}

			}
            //Replace new lines with line breaks and decode HTML entities.

            pstrMailText = HttpUtility.HtmlDecode(pstrMailText.Replace(System.Environment.NewLine, "<br>"));

         
			return pstrMailText;
		}

		/// <summary>
		/// Builds the anchor from the survey URL that UriProvider returns for this UNID; only the
		/// URL reaches the format string's placeholder.
		/// </summary>
		private string GetSurveyLinkValue(string pstrUNID)
		{
			//build link string
			string strServer = UriProvider.GetSurveyUrl(pstrUNID);

			//place baseurl inside of link
			return string.Format(VIEW_SURVEY_LINK, strServer, pstrUNID);
		}

		/// <summary>
		/// Returns -1 for DBNull or any value Convert.ToInt32 rejects, such as "abc", so callers
		/// treat -1 as missing.
		/// </summary>
		private int ConvertToInteger(object pobjValue)
		{
			int intValue = -1;

			try
			{
				if (!(pobjValue is System.DBNull))
				{
					intValue = Convert.ToInt32(pobjValue); 
				}
			}
			catch
			{}

			return intValue;
		}

		/// <summary>
		/// MinValue for DBNull or an unconvertible value, which the date checks above treat as no
		/// date.
		/// </summary>
		private DateTime ConvertToDateTime(object pobjValue)
		{
			DateTime datValue = DateTime.MinValue;

			try
			{
				if (!(pobjValue is System.DBNull))
				{
					datValue = Convert.ToDateTime(pobjValue); 
				}
			}
			catch
			{}

			return datValue;
		}

		/// <summary>
		/// Empty string for DBNull or a failed conversion.
		/// </summary>
		private string ConvertToString(object pobjValue)
		{
			string strValue = string.Empty;

			try
			{
				if (!(pobjValue is System.DBNull))
				{
					strValue = Convert.ToString(pobjValue); 
				}
			}
			catch
			{}

			return strValue;
		}


		/// <summary>
		/// Releases the shared survey proxy.
		/// </summary>
		public void Dispose()
		{
			m_objSurveyProxy.Dispose();
		}
	}
}
