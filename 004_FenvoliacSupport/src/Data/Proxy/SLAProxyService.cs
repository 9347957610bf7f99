using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.Collections;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// All calls share one das, and parameters pile up on it until ClearParameters runs. Each
	/// method that adds parameters must clear them before das is used by the next call.
	/// </summary>
	public class SLAProxyService: DataProxyService
	{
		#region Get method of proxies
		/// <summary>
		/// Returns every SLA row, including those flagged PENDING_DELETION, which the display query
		/// hides.
		/// </summary>
		public DataSet GetAllSLADocs()
		{
			DataSet dsSLAs;
			das.Execute(CommandType.Text, "SELECT * FROM SLA", "SLA", out dsSLAs);
			return dsSLAs;
		}
		#endregion
		
		#region Get methods

		/// <summary>
		/// Used only through the public overload, when textual descriptions are wanted.
		/// </summary>
		private DataSet GetAllSLAsForDisplay()
		{
			DataSet ds = null;
			
			das.Execute(CommandType.StoredProcedure, "GET_ALL_SLAS", "SLA", out ds);
			
			return ds;
		}

		public DataSet GetAllSLAsForDisplay(bool includeTextualDescriptions)
		{
			// If textual descriptions are wanted as well as SLA
			// names and ids, then use the stored procedure.
			if(includeTextualDescriptions)
				return this.GetAllSLAsForDisplay();

			// Otherwise, just the standard form of the query will do.
			DataSet ds;

			// SQL's NULL comparison means rows whose PENDING_DELETION is NULL are excluded along
			// with those set to 1.
			StringBuilder query = new StringBuilder("SELECT * FROM ");
			query.Append("SLA");
			query.Append(" WHERE ");
			query.Append(" PENDING_DELETION != 1 ORDER BY SLA_NAME");
			das.Execute(CommandType.Text, query.ToString(), "SLA", out ds);
			return ds;
		}

		public DataSet GetSLAByID(string strID) 
		{
			// A null strID throws NullReferenceException here rather than ArgumentException. A
			// whitespace-only ID passes the check.
			if(strID.Equals(""))
			{
				throw new ArgumentException("ID may not be blank", "strID");
			}
	
			string strFields = "SELECT * FROM SLA";

			string strCondition = " WHERE \"ID\" = @id";

			string sqlQuery = strFields + strCondition;
					
			DataSet dsSLAs;
			try
			{
				// The ID is bound as an NVarChar(50) parameter rather than pasted into the SQL
				// text.
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.NVarChar, 50, (object)strID);
				das.Execute(CommandType.Text, sqlQuery, "SLA", out dsSLAs);
			}
			finally
			{
				// Runs even when Execute throws, so a failed lookup leaves no @id behind on das.
				if(das != null) das.ClearParameters();
			}
			return dsSLAs;
		}
		#endregion

		#region Methods to get and set the default SLA
		/// <summary>
		/// Get the default SLA.
		/// </summary>
		/// <returns>A DataSet containing the default SLA.</returns>
		public DataSet GetDefaultSLA()
		{
			// No row limit. The result may hold no rows, or more than one if several rows are
			// flagged default.
			string sqlQuery = "SELECT * FROM SLA WHERE SLA_IS_DEFAULT=1";
					
			DataSet dsSLAs;
			das.Execute(CommandType.Text, sqlQuery, "SLA", out dsSLAs);
			return dsSLAs;
		}


		/// <summary>
		/// Get the default SLA's ID.
		/// </summary>
		/// <returns>The ID of the default SLA.</returns>
		internal int GetDefaultSLAID()
		{
			DataSet dsSLAs = null;
			// Takes the first matching row. It returns 0 both when no SLA is default and when the
			// query throws for any reason, so callers cannot tell the two apart.
			string sqlQuery = "SELECT ID FROM SLA WHERE SLA_IS_DEFAULT=1";

			try
			{
				das.Execute(CommandType.Text, sqlQuery, "SLA", out dsSLAs);

				if (dsSLAs.Tables[0].Rows.Count > 0)
				{
					// This cast requires the ID column to come back as a 32-bit int.
					return (int) dsSLAs.Tables[0].Rows[0]["ID"];
				}
				else
				{
					return 0;
				}
			}
			catch
			{
				return 0;
			}
			finally
			{
				if(dsSLAs != null) dsSLAs.Dispose();
			}
		}

		
		/// <summary>
		/// Set the default SLA to a new SLA for the whole
		/// system. This will have the necessary effect
		/// of dis-associating all other SLAs from the default
		/// status.
		/// </summary>
		/// <param name="SLAID">The ID of the new default SLA</param>
		public void SetDefaultSLA(int SLAID)
		{
			// If an id of 0 is passed in, just return.
			if(SLAID == 0)
				return;

			// 0 is treated as "no SLA" and returns above before anything is sent to the database.
			das.AddParameter("@defaultSLAID", ParameterDirection.Input, ParameterType.Int32, 4, (object)SLAID);
			das.Execute(CommandType.StoredProcedure, "SET_DEFAULT_SLA");
			das.ClearParameters();
		}
		#endregion

		#region Methods to get, delete / add, and modify blocked dates for an SLA
		/// <summary>
		/// Get the blocked dates for a SLA.
		/// </summary>
		/// <param name="SLAID">The ID of the SLA for which to retrieve blocked dates.</param>
		/// <returns>A DataSet containing the blocked dates for the SLA.</returns>
		public DataSet GetBlockedDatesForSLA(int SLAID)
		{
			DataSet dsRetVal = null;

			das.AddParameter("@slaID", ParameterDirection.Input, ParameterType.Int32, 4, (object) SLAID);
			das.Execute(CommandType.StoredProcedure, "GET_BLOCKED_DATES_FOR_SLA", "SLA", out dsRetVal);
			das.ClearParameters();

			return dsRetVal;
		}

		
		/// <summary>
		/// Delete all blocked dates for an SLA.
		/// </summary>
		/// <param name="SLAID">The ID of the SLA whose blocked dates should be deleted.</param>
		/// <returns>Returns the number of rows affected by the deletion.</returns>
		public int DeleteBlockedDatesForSLA(int SLAID)
		{
			int intRetVal = 0;

			das.AddParameter("@slaID", ParameterDirection.Input, ParameterType.Int32, 4, (object) SLAID);
			// The procedure's RETURN value comes back through this parameter. It must be read
			// before ClearParameters drops it.
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32);
			das.Execute(CommandType.StoredProcedure, "DELETE_BLOCKED_DATES_FOR_SLA");
			das.GetParameterValue("@return", out intRetVal);
			das.ClearParameters();

			return intRetVal;
		}


		/// <summary>
		/// Add a new block date for a SLA.
		/// </summary>
		/// <param name="dateToAdd">The date to add as blocked for the SLA.</param>
		/// <param name="SLAID">The ID of the SLA for which we want to add a blocked date.</param>
		public void AddBlockedDateForSLA(DateTime dateToAdd, int SLAID)
		{
			das.AddParameter("@slaID", ParameterDirection.Input, ParameterType.Int32, 4, (object) SLAID);
			// SQL Server smalldatetime keeps only minutes and covers 1900-01-01 to 2079-06-06.
			// Seconds are rounded to the nearest minute, and dates outside that range fail.
			das.AddParameter("@newDate", ParameterDirection.Input, ParameterType.SmallDateTime, 4, (object) dateToAdd);
			das.Execute(CommandType.StoredProcedure, "ADD_BLOCKED_DATE_FOR_SLA");
			das.ClearParameters();
		}
		
		/// <summary>
		/// Gets the possible block dates from the database
		/// and returns a dataset of them.
		/// </summary>
		/// <returns>DataSet object containing block dates</returns>
		public DataSet GetBlockDates()
		{
			DataSet dsRetVal;

			// Returns blocked dates for all SLAs, unlike GetBlockedDatesForSLA.
			das.Execute(CommandType.Text, "SELECT * FROM SLA_BLOCK_DATES", "SLA_BLOCK_DATES", out dsRetVal);

			return dsRetVal;
		}
		#endregion
		
		#region Save method
		/// <summary>
		/// Saves an SLA to the database.
		/// </summary>
		/// <param name="slaData">The SLA data to save.</param>
		/// <returns>The value returned by the save procedure.</returns>
		public int SaveSLA(SLAData slaData)
		{
			//Set db parameters
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, (object)slaData.ID);
			das.AddParameter("@slaName", ParameterDirection.Input, ParameterType.NVarChar, 50, (object)slaData.Name);
			das.AddParameter("@slaIsDefault", ParameterDirection.Input, ParameterType.NChar, 1, (object)slaData.IsDefault);

			// Stored-procedure parameters bind by name, so the order of these calls does not
			// matter, but each name must match SAVE_SLA exactly.
			this.AddBoolParameterForProc("@requireApproval", slaData.RequireApproval);
			this.AddIntParameterForProc("@type", (int)slaData.Type);
			this.AddIntParameterForProc("@daysEnabled", slaData.DaysEnabled);
			this.AddIntParameterForProc("@notifyOnRepCreate", slaData.NotifyOnRepCreate);
			this.AddIntParameterForProc("@notifyOnCustCreate", slaData.NotifyOnCustCreate);
			this.AddIntParameterForProc("@notifyOnEmailReceive", slaData.NotifyOnEmailReceive);
			this.AddIntParameterForProc("@notifyOnReopen", slaData.NotifyOnReopen);
			this.AddIntParameterForProc("@notifyOnRoute", slaData.NotifyOnRoute);
			// The procedure's name for this value ends in Add, not Save, as the field does.
			this.AddIntParameterForProc("@notifyOnCustWorkHistoryAdd", slaData.NotifyOnCustWorkHistorySave);

			
			this.AddIntParameterForProc("@ARRoutingType", (int)slaData.ARRoutingType);
			
			this.AddIntParameterForProc("@AR1ExceedSLAThreshold", slaData.AR1ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnAR1ExceedSLA", slaData.NotifyOnAR1ExceedSLA);
			this.AddIntParameterForProc("@AR1WarningInterval", slaData.AR1WarningInterval);
			this.AddIntParameterForProc("@notifyOnAR1Warning", slaData.NotifyOnAR1Warning);
			
			this.AddIntParameterForProc("@AR2ExceedSLAThreshold", slaData.AR2ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnAR2ExceedSLA", slaData.NotifyOnAR2ExceedSLA);
			this.AddIntParameterForProc("@AR2WarningInterval", slaData.AR2WarningInterval);
			this.AddIntParameterForProc("@notifyOnAR2Warning", slaData.NotifyOnAR2Warning);
			
			this.AddIntParameterForProc("@AR3ExceedSLAThreshold", slaData.AR3ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnAR3ExceedSLA", slaData.NotifyOnAR3ExceedSLA);
			this.AddIntParameterForProc("@AR3WarningInterval", slaData.AR3WarningInterval);
			this.AddIntParameterForProc("@notifyOnAR3Warning", slaData.NotifyOnAR3Warning);
			
			this.AddIntParameterForProc("@AR4ExceedSLAThreshold", slaData.AR4ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnAR4ExceedSLA", slaData.NotifyOnAR4ExceedSLA);
			this.AddIntParameterForProc("@AR4WarningInterval", slaData.AR4WarningInterval);
			this.AddIntParameterForProc("@notifyOnAR4Warning", slaData.NotifyOnAR4Warning);


			this.AddIntParameterForProc("@IP1ExceedSLAThreshold", slaData.IP1ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnIP1ExceedSLA", slaData.NotifyOnIP1ExceedSLA);
			this.AddIntParameterForProc("@IP1WarningInterval", slaData.IP1WarningInterval);
			this.AddIntParameterForProc("@notifyOnIP1Warning", slaData.NotifyOnIP1Warning);
			
			this.AddIntParameterForProc("@IP2ExceedSLAThreshold", slaData.IP2ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnIP2ExceedSLA", slaData.NotifyOnIP2ExceedSLA);
			this.AddIntParameterForProc("@IP2WarningInterval", slaData.IP2WarningInterval);
			this.AddIntParameterForProc("@notifyOnIP2Warning", slaData.NotifyOnIP2Warning);
			
			this.AddIntParameterForProc("@IP3ExceedSLAThreshold", slaData.IP3ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnIP3ExceedSLA", slaData.NotifyOnIP3ExceedSLA);
			this.AddIntParameterForProc("@IP3WarningInterval", slaData.IP3WarningInterval);
			this.AddIntParameterForProc("@notifyOnIP3Warning", slaData.NotifyOnIP3Warning);
			
			this.AddIntParameterForProc("@IP4ExceedSLAThreshold", slaData.IP4ExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnIP4ExceedSLA", slaData.NotifyOnIP4ExceedSLA);
			this.AddIntParameterForProc("@IP4WarningInterval", slaData.IP4WarningInterval);
			this.AddIntParameterForProc("@notifyOnIP4Warning", slaData.NotifyOnIP4Warning);
            this.AddIntParameterForProc("@maxIP4Timestamps", slaData.MaxIP4Timestamps);

			this.AddIntParameterForProc("@notifyOnClose", slaData.NotifyOnClose);
			this.AddIntParameterForProc("@closeExceedSLAThreshold", slaData.CloseExceedSLAThreshold);
			this.AddIntParameterForProc("@notifyOnCloseExceedSLA", slaData.NotifyOnCloseExceedSLA);
			this.AddIntParameterForProc("@closeWarningInterval", slaData.CloseWarningInterval);
			this.AddIntParameterForProc("@notifyOnCloseWarning", slaData.NotifyOnCloseWarning);
			this.AddBoolParameterForProc("@sendResolutionToCustOnClose", slaData.SendResolutionToCustOnClose);

			this.AddIntParameterForProc("@sunStartTime", slaData.SunStartTime);
			this.AddIntParameterForProc("@sunEndTime", slaData.SunEndTime);
			this.AddIntParameterForProc("@monStartTime", slaData.MonStartTime);
			this.AddIntParameterForProc("@monEndTime", slaData.MonEndTime);
			this.AddIntParameterForProc("@tueStartTime", slaData.TueStartTime);
			this.AddIntParameterForProc("@tueEndTime", slaData.TueEndTime);
			this.AddIntParameterForProc("@wedStartTime", slaData.WedStartTime);
			this.AddIntParameterForProc("@wedEndTime", slaData.WedEndTime);
			this.AddIntParameterForProc("@thuStartTime", slaData.ThuStartTime);
			this.AddIntParameterForProc("@thuEndTime", slaData.ThuEndTime);
			this.AddIntParameterForProc("@friStartTime", slaData.FriStartTime);
			this.AddIntParameterForProc("@friEndTime", slaData.FriEndTime);
			this.AddIntParameterForProc("@satStartTime", slaData.SatStartTime);
			this.AddIntParameterForProc("@satEndTime", slaData.SatEndTime);
	
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32);
			int intReturnValue;
			try
			{
				das.Execute(CommandType.StoredProcedure, "SAVE_SLA");
				das.GetParameterValue("@return", out intReturnValue);
			}
			finally
			{
				// Parameters are cleared before the duplicate check, so the exception below leaves das
				// clean for the next call.
				if(das != null) das.ClearParameters();
			}

			// SAVE_SLA signals a name clash by returning -10001 and does not save. Any other value
			// is handed back to the caller unchanged.
			if (intReturnValue == -10001)
			{
				// The name already exists, so we'll throw an exception... SP won't save record.
				string strEx = string.Format("An SLA entry already exists with the name \"{0}\".", slaData.Name);
				throw new Fenvolia.Exceptions.DuplicateEntryException(strEx);
			}

			return intReturnValue;
		}
		#endregion

		#region Delete method

		/// <summary>
		/// Delete an SLA. If the SLA is associated with anything, it can not be deleted.
		/// </summary>
		/// <param name="id">ID of the SLA to be deleted.</param>
		public void DeleteSLA(int id)
		{
			try
			{
				// Any rule that blocks deleting an SLA in use lives in DELETE_SLA. This method
				// adds no check of its own.
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, (object) id);
				das.Execute(CommandType.StoredProcedure, "DELETE_SLA");
			}
			finally
			{
				if(das != null) das.ClearParameters();
			}
		}
		#endregion
		
		#region Methods to add parameters (many to one pattern for simplicity)

		/// <summary>
		/// Adds a paramter to a stored procedure.
		/// </summary>
		/// <param name="strName">The name of the parameter.</param>
		/// <param name="intValue">The value of the parameter.</param>
		private void AddIntParameterForProc(string strName, int intValue)
		{
			das.AddParameter(strName, ParameterDirection.Input, ParameterType.Int32, 4, (object) intValue);
		}


		/// <summary>
		/// Adds a paramter to a stored procedure.
		/// </summary>
		/// <param name="strName">The name of the parameter.</param>
		/// <param name="bolValue">The value of the parameter.</param>
		private void AddBoolParameterForProc(string strName, bool bolValue)
		{
			// Booleans travel as NChar(1), and the procedures receive them in that form.
			das.AddParameter(strName, ParameterDirection.Input, ParameterType.NChar, 1, (object)bolValue);
		}
		#endregion

		#region GetNameOfSLA

		/// <summary>
		/// Gets the name of a specified SLA.
		/// </summary>
		/// <param name="slaID">The ID of the SLA.</param>
		/// <returns>A <code>string</code> containing the name of the SLA.</returns>
		public string GetNameOfSLA(int slaID)
		{
			DataSet ds = null;

			// 0 means "no SLA" and returns an empty name without querying. An ID with no row also
			// yields an empty string.
			if(slaID == 0)
				return "";

			// The ID is formatted from an int, so no quoting is needed. For example, 7 gives
			// "SELECT SLA_NAME FROM SLA WHERE ID = 7".
			string query = string.Format("SELECT {0} FROM {1} WHERE {2} = {3}",
				"SLA_NAME",
				"SLA",
				"ID",
				slaID.ToString());
			das.Execute(CommandType.Text, query, "SLA", out ds);

			if(DataAccessHelper.DataSetContainsRows(ds))
				return ds.Tables[0].Rows[0]["SLA_NAME"].ToString();
			else
				return "";
		}

		#endregion

		#region Default notification e-mails
		/// <summary>
		/// Gets the default e-mail subject and message for the specified event and recipient type.
		/// </summary>
		/// <param name="eventType">The type of incident event for which to retrieve the default body.</param>
		/// <param name="recipient">The type of recipient for whom to retrieve a default e-mail subject and body text.</param>
		/// <param name="subject">Returns the e-mail subject text of the default notification e-mail.</param>
		/// <param name="body">Returns the e-mail body text of the default notification e-mail.</param>
		public static void GetDefaultEmailSubjectAndBody(IncidentNotifcationEvent eventType, SLANotificationRecipient recipient, out string subject, out string body)
		{
			// Angle-bracket tokens such as <Customer Name> are returned as literal text, and
			// nothing here fills them in. Any recipient other than Customer gets the rep wording.
			// Both out values are set on every path, and unlisted events yield empty strings.
			switch ((long)eventType)
			{
				case IncidentNotifcationEvent.RepCreated:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "New Incident Ticket Created";
						body = "This incident ticket was created for you.";
					}
					else
					{
						// E-mail to rep.
						subject = "New Ticket Created for <Customer Name>";
						body = "This <Priority> priority incident ticket was created for <Customer Name>.";
					}
					break;

				case IncidentNotifcationEvent.CustomerCreated:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "New Incident Ticket Submitted";
						body = "Your incident ticket has been submitted.";
					}
					else
					{
						// E-mail to rep.
						subject = "New Ticket Submitted by <Customer Name>";
						body = "This <Priority> priority incident ticket was submitted by <Customer Name>.";
					}
					break;

				case IncidentNotifcationEvent.Routed:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "Incident Ticket Has Been Routed to <Assignee>";
						body = "This incident ticket was assigned to <Previous Assignee> and has been reassigned to <Assignee>.";
					}
					else
					{
						// E-mail to rep.
						subject = "<Priority> Priority Ticket for <Customer Name> Routed to <Assignee>";
						body = "This <Priority> priority incident ticket was assigned to <Previous Assignee> and has been routed to <Assignee>.";
					}
					break;

				case IncidentNotifcationEvent.Closed:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "Incident Ticket Has Been Closed";
						body = "This incident ticket has been closed.";
					}
					else
					{
						// E-mail to rep.
						subject = "<Priority> Priority Ticket for <Customer Name> Has Been Closed";
						body = "This <Priority> priority incident ticket has been closed.";
					}
					break;

				case IncidentNotifcationEvent.EmailReceived:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "New Incident Ticket Submitted";
						body = "This incident ticket was created on <Date Opened> at <Time Opened> from your email.";
					}
					else
					{
						// E-mail to rep.
						subject = "New Ticket Submitted by <Customer Name> via Email";
						body = "This <Priority> priority incident ticket was submitted by <Customer Name> via email.";
					}
					break;

				// All four AR levels share one text, so the level that fired is not shown in the
				// e-mail.
				case IncidentNotifcationEvent.AR1ExceedSLA:
				case IncidentNotifcationEvent.AR2ExceedSLA:
				case IncidentNotifcationEvent.AR3ExceedSLA:
				case IncidentNotifcationEvent.AR4ExceedSLA:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "Incident Ticket Has Been Routed to <Assignee>";
						body = "This incident ticket was assigned to <Previous Assignee> and has been reassigned to <Assignee> on <Current Date> at <Current Time>.";
					}
					else
					{
						// E-mail to rep.
						subject = "<Priority> Priority Ticket for <Customer Name> Auto-Reassigned to <Assignee>";
						body = "This <Priority> priority incident ticket was assigned to <Previous Assignee> and has been auto-reassigned to <Assignee> on <Current Date> at <Current Time>.";
					}
					break;

				case IncidentNotifcationEvent.IP1ExceedSLA:
				case IncidentNotifcationEvent.IP2ExceedSLA:
				case IncidentNotifcationEvent.IP3ExceedSLA:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "Incident Ticket Has Escalated";
						body = "This incident ticket escalated on <Current Date> at <Current Time>.";
					}
					else
					{
						// E-mail to rep.
						subject = "Ticket for <Customer Name> Has Escalated to <Priority> Priority";
						body = "This incident ticket escalated from <Previous Priority> priority to <Priority> priority on <Current Date> at <Current Time>.";
					}
					break;

				// Kept apart from IP1-IP3 because the rep body names no previous priority.
				case IncidentNotifcationEvent.IP4EscalationExceeded:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "Incident Ticket Has Escalated";
						body = "This incident ticket escalated on <Current Date> at <Current Time>.";
					}
					else
					{
						// E-mail to rep.
						subject = "Ticket for <Customer Name> Has Escalated to <Priority> Priority";
						body = "This incident ticket escalated to <Priority> priority on <Current Date> at <Current Time>.";
					}
					break;

				case IncidentNotifcationEvent.CloseExceedSLA:
					if(recipient == SLANotificationRecipient.Customer)
					{
						// E-mail to customer.
						subject = "Incident Ticket Has Not Been Closed";
						body = "This incident ticket did not close by <Current Date> at <Current Time>.";
					}
					else
					{
						// E-mail to rep.
						subject = "Ticket for <Customer Name> Has Not Been Closed";
						body = "This <Priority> priority incident ticket did not close by <Current Date> at <Current Time>.";
					}
					break;

				// The recipient is ignored, so a customer would get this same rep wording. "<blank
				// line>" is returned literally.
				case IncidentNotifcationEvent.ReceiveCustomerWorkHistoryEntry:
					// E-mail to rep.
					subject = "New Activity on Ticket # <ticket number>.";
					body = "The following work history note has been added to your ticket: <blank line><Customer Work History Entry>";
					break;

				default:
					// E-mail to no one.
					subject = "";
					body = "";
					break;
			}
		}

		#endregion
	}
}
