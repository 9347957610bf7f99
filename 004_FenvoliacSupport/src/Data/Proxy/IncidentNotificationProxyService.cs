/*
 * Queues, reads and deletes incident notifications through stored procedures, using the das
 * data-access helper inherited from DataProxyService. AddNotification(eventType, incident) flags
 * which incident fields to load, copies them into an IncidentNotification, and hands that to
 * AddNotification(notification). That method maps the fields to parameters and runs
 * SAVE_INCIDENT_NOTIFICATION. Parameters build up on the shared das between AddParameter and
 * ClearParameters. The methods that add parameters clear them after executing, so the next call
 * starts with an empty list.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using System.Data.SqlClient;
using System.Web;


namespace Fenvolia.cSupport.Data.Proxy
{
    public class IncidentNotificationProxyService : DataProxyService
    {
        /// <summary>
        /// Takes no parameters. Returns whatever DataSet das fills from
        /// GET_ALL_INCIDENT_NOTIFICATIONS, with the result table named INCIDENT_NOTIFY_QUEUE.
        /// </summary>
        public DataSet GetAllNotifications()
        {
            DataSet set = null;

            das.Execute(CommandType.StoredProcedure, "GET_ALL_INCIDENT_NOTIFICATIONS", "INCIDENT_NOTIFY_QUEUE", out set);
            return set;
        }

        public void AddNotification(IncidentNotifcationEvent eventType, Incident incident)
        {
            // The LoadSpan entries for the incident's fields are switched on before any of those
            // properties is read below. EffectiveSla is flagged as well, although it is not
            // copied.
            incident.LoadSpan.EffectiveSla.Load = true;
            incident.LoadSpan.Author.Load = true;
            incident.LoadSpan.Category.Load = true;
            incident.LoadSpan.Assignee.Load = true;
            incident.LoadSpan.Customer.Load = true;
            incident.LoadSpan.IssueDescription.Load = true;
            incident.LoadSpan.Number.Load = true;
            incident.LoadSpan.CreatedDate.Load = true;
            incident.LoadSpan.Priority.Load = true;
            incident.LoadSpan.PreviousAssignee.Load = true;
            incident.LoadSpan.Status.Type.Load = true;
            incident.LoadSpan.IssueResolution.Load = true;
            IncidentNotification notification = new IncidentNotification();
            notification.EventType = eventType;
            notification.Author = incident.Author;
            notification.CurrentRep = incident.Assignee;
            notification.Category = incident.Category;
            notification.Customer = incident.Customer;
            // Both dates come from incident.CreatedDate. Only IncidentOpenedDate is later sent to
            // the stored procedure.
            notification.DateCreated = incident.CreatedDate;
            notification.IncidentDescription = incident.IssueDescription;
            notification.Incident = incident;
            notification.IncidentNumber = incident.Number;
            notification.IncidentOpenedDate = incident.CreatedDate;
            notification.IncidentPriority = incident.Priority;
            notification.IncidentResolution = incident.IssueResolution;
            notification.PreviousRep = incident.PreviousAssignee;

            if (incident.Status.Type == IncidentStatusTypes.Closed)
            {
                notification.IncidentResolution = incident.IssueResolution;
            }
            this.AddNotification(notification);
        }

        public void AddNotification(IncidentNotification notification)
        {
            // A null notification is ignored: no parameters are added and nothing is executed.
            if (notification != null)
            {
                // Incident Values
                das.AddParameter("@incidentID", ParameterDirection.Input, ParameterType.Int32, 4, notification.Incident.Identifier);

                // The event enum travels as Int64. The (long) cast keeps the value's numeric form
                // intact.
                das.AddParameter("@eventType", ParameterDirection.Input, ParameterType.Int64, (long)notification.EventType);

                // Optional reps are left out entirely when IsNew. In that case the stored
                // procedure receives no @authorID, @currentRepID, @previousRepID or @currentUserID
                // argument at all.
                if (!notification.Author.IsNew)
                {
                    das.AddParameter("@authorID", ParameterDirection.Input, ParameterType.Int32, 4, notification.Author.Identifier);
                }
                // Customer and category are always sent, even when their getters have only just
                // created empty objects.
                das.AddParameter("@customerID", ParameterDirection.Input, ParameterType.Int32, 4, notification.Customer.Identifier);

                if (!notification.CurrentRep.IsNew)
                {
                    das.AddParameter("@currentRepID", ParameterDirection.Input, ParameterType.Int32, 4, notification.CurrentRep.Identifier);
                }

                if (!notification.PreviousRep.IsNew)
                {
                    das.AddParameter("@previousRepID", ParameterDirection.Input, ParameterType.Int32, 4, notification.PreviousRep.Identifier);
                }

                // Leading and trailing whitespace is stripped from the message before storage. The
                // getter guarantees a non-null string.
                das.AddParameter("@message", ParameterDirection.Input, ParameterType.Memo, notification.Message.Trim());
                das.AddParameter("@incidentPriority", ParameterDirection.Input, ParameterType.Int32, 4, (int)notification.IncidentPriority);
                das.AddParameter("@dateIncidentOpened", ParameterDirection.Input, ParameterType.DateTime, notification.IncidentOpenedDate);
                // These two parameters take their type and size from the generated incident
                // provider's column definitions, rather than from explicit ParameterType values.
                das.AddParameter("@incidentDescription", IncidentProviderBase.DataDefinitionsBase.IssueDescriptionColumn, notification.IncidentDescription);
                das.AddParameter("@incidentResolution", IncidentProviderBase.DataDefinitionsBase.IssueResolutionColumn, notification.IncidentResolution);
                das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.String, 10, notification.IncidentNumber);

                das.AddParameter("@categoryID", ParameterDirection.Input, ParameterType.Int32, 4, notification.Category.Identifier);

                if (!notification.InitiatingSupportRep.IsNew)
                {
                    das.AddParameter("@currentUserID", ParameterDirection.Input, ParameterType.Int32, 4, notification.InitiatingSupportRep.Identifier);
                }

                das.Execute(CommandType.StoredProcedure, "SAVE_INCIDENT_NOTIFICATION");
                // Clearing here is required because das is shared. Otherwise this call's
                // parameters would be added to the next command's.
                das.ClearParameters();
            }
        }

        public int DeleteNotification(int intID)
        {
            // GetParameterValue fills this through an out argument, so the starting value is
            // always replaced.
            int returnVal = int.MinValue;

            das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, intID);
            // A ReturnValue parameter captures the procedure's RETURN status, which becomes this
            // method's result.
            das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32);

            das.Execute(CommandType.StoredProcedure, "DELETE_INCIDENT_NOTIFICATION");

            das.GetParameterValue("@return", out returnVal);
            das.ClearParameters();

            return returnVal;
        }
    }
}
