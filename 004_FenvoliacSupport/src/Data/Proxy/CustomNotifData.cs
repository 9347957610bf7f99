/*
 * Wraps the stored procedures behind custom notifications: it looks them up by event and
 * recipient, by ID or all at once, and it saves, deletes and checks recipients already defined for
 * an event. CustomNotifData carries the values that SaveCustomNotification sends as parameters.
 * Most methods add their parameters to the inherited das, run one procedure, read any return value
 * and then call ClearParameters.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;
using System.Data;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Plain field bag; an ID of 0 marks a notification not yet stored.
	/// </summary>
	public class CustomNotifData
	{
		public int ID;
		public long SLAEventType;
		public int Recipients;
		public int DeliveryPriority;
		public string Subject;
		public string MessageText;

		public CustomNotifData() { }
	}

	public class CustomNotifProxyService : DataProxyService
	{
		/// <summary>
		/// Gets a custom notification for a specific event that matches
		/// the given recipient.
		/// </summary>
		/// <param name="evt"></param>
		/// <param name="recipient"></param>
		public DataSet GetCustomNotifForEventAndRecipient(IncidentNotifcationEvent evt, IncidentNotificationRecipient recipient)
		{
			// The enums are cast so their values match the declared parameter types: the event to
			// a BigInt of 8 bytes, the recipient to an Int of 4 bytes.
			das.AddParameter("@slaEvent", ParameterDirection.Input, ParameterType.BigInt, 8, (long)evt);
			das.AddParameter("@slaRecipient", ParameterDirection.Input, ParameterType.Int, 4, (int)recipient);

			DataSet notifications;
			das.Execute(CommandType.StoredProcedure, "GET_CUSTOM_NOTIF_FOR_EVENT_AND_RECIP", "CUSTOM_NOTIFICATIONS", out notifications);

			das.ClearParameters();
			return notifications;
		}

		/// <summary>
		/// Returns a DataSet containing information about all
		/// custom notifications to show in the custom notifs configuration section.
		/// </summary>
		public DataSet GetAllCustomNotifsForDisplay() //gets ALL custom notifications!
		{
			DataSet notifs;
			das.Execute(CommandType.StoredProcedure, "GET_ALL_CUSTOM_NOTIFS_FOR_DISPLAY", "CUSTOM_NOTIFICATIONS", out notifs);

			return notifs;
		}

		public int SaveCustomNotification(CustomNotifData customNotifData)
		{
			if (customNotifData.ID != 0)
			{
				// if we have an ID, we're UPDATING an existing notif.  if not, we're INSERTing a new one.
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, customNotifData.ID);
			}

			das.AddParameter("@slaEventType", ParameterDirection.Input, ParameterType.BigInt, 8, customNotifData.SLAEventType);
			das.AddParameter("@recipients", ParameterDirection.Input, ParameterType.Int, 4, customNotifData.Recipients);
			das.AddParameter("@deliveryPriority", ParameterDirection.Input, ParameterType.SmallInt, 4, customNotifData.DeliveryPriority);
			das.AddParameter("@subject", ParameterDirection.Input, ParameterType.NVarChar, 255, customNotifData.Subject);
			das.AddParameter("@messageText", ParameterDirection.Input, ParameterType.NVarChar, 2000, customNotifData.MessageText);
	

			// The return-value parameter must be registered before Execute, or GetParameterValue
			// below would have nothing to read.
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "SAVE_CUSTOM_NOTIFICATION");

			int returnVal;
			// Read the result before ClearParameters, since clearing removes the @return
			// parameter.
			das.GetParameterValue("@return", out returnVal);
			das.ClearParameters();

			// returns the generated ID of the custom notification if it was a new one
			return returnVal;
		}

		public int DeleteCustomNotification(int id)
		{
			// The procedure's return value is passed back unchanged as rowsAffected, so 0 would
			// mean nothing matched the ID.
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "DELETE_CUSTOM_NOTIFICATION");

			int rowsAffected;
			das.GetParameterValue("@return", out rowsAffected);
			das.ClearParameters();

			return rowsAffected;
		}

		public DataSet GetCustomNotifByID(int id)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			DataSet notif;
			das.Execute(CommandType.StoredProcedure, "GET_CUSTOM_NOTIF_BY_ID", "CUSTOM_NOTIFICATIONS", out notif);
			das.ClearParameters();

			return notif;
		}


		public IncidentNotificationRecipient GetDefinedRecipsForEventType(IncidentNotifcationEvent eventType, int idToIgnore)
		{
			das.AddParameter("@eventType", ParameterDirection.Input, ParameterType.BigInt, 8, (long)eventType);
			
			if (idToIgnore != 0)
			{
				das.AddParameter("@idToIgnore", ParameterDirection.Input, ParameterType.Int, 4, idToIgnore);
			}

			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "GET_CUSTOM_NOTIF_RECIPS_FOR_EVENT");

			int definedRecipients;
			das.GetParameterValue("@return", out definedRecipients);
			das.ClearParameters();

			return (IncidentNotificationRecipient)definedRecipients;
		}
	}
}
