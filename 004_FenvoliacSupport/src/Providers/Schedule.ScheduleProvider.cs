using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
   internal class ScheduleProvider : ScheduleProviderBase {
      internal void Delete(Schedule schedule) {

         ValidateEntity(schedule,"schedule");

         string query = "DELETE FROM SCHEDULE WHERE ID = @identifier";

         try {
            DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, schedule.Identifier);
            DataAccessService.Execute(CommandType.Text, query.ToString());

         } finally {
            // Cleared in finally so the identifier never carries into a later command on the
            // shared DataAccessService, even if the delete fails.
            DataAccessService.ClearParameters();
         }
      }

      /// <summary>
      /// Retrieves the schedule record for the specified incident.
      /// </summary>
      /// <param name="loadSpan">A LoadSpan that specifies how to load the requested Schedule.</param>
      /// <param name="incident">The Incident for which the schedule will be loaded</param>
      internal Schedule GetScheduleForIncident(ScheduleLoadSpan loadSpan, Incident incident) {

         ValidateLoadSpan(loadSpan, "loadSpan");

         EntityQuery query = new EntityQuery();
         query.CustomWhereCondition = string.Format("{0}.{1} = @id_child",
                                                    "SCHEDULE_RELATIONSHIPS",
                                                    "ID_CHILD");

         // The join links each schedule's incident to relationship rows where it is the parent, so
         // filtering on ID_CHILD finds the schedule of the child's parent incident.
         query.Joins.Add(String.Format(@" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                                       "SCHEDULE_RELATIONSHIPS",
                                       "SCHEDULE",
                                       "ID_INCIDENT",
                                       "ID_PARENT"));

         try {
            DataAccessService.AddParameter("@id_child", ScheduleRelationshipProviderBase.DataDefinitionsBase.ChildIdentifierColumn, incident.Identifier);
            ScheduleCollection collection = LoadCollection(loadSpan, query);

            // With no match, a new Schedule built with 0 is returned instead of null; with several
            // matches, only the first is used.
            return collection.Count > 0 ? collection[0] : new Schedule(0, loadSpan);

         } finally {
            DataAccessService.ClearParameters();
         }
      }

      /// <summary>
      /// Retrieves the schedule record for the specified parent (ie. the schedule that was created for the source/base incident first, before its children)
      /// </summary>
      /// <param name="loadSpan">A LoadSpan that specifies how to load the requested Schedule.</param>
      /// <param name="incident">The Incident for which the schedule will be loaded</param>
      internal Schedule GetScheduleForBaseIncident(ScheduleLoadSpan loadSpan, Incident incident) {

         ValidateLoadSpan(loadSpan, "loadSpan");

         EntityQuery query = new EntityQuery();
         // Matches the incident against the schedule's own incident column, with no relationship
         // lookup.
         query.CustomWhereCondition = string.Format("{0}.{1} = @id_parent", "SCHEDULE", "ID_INCIDENT");

         try {
            DataAccessService.AddParameter("@id_parent", DataDefinitionsBase.BaseIncidentIdentifierColumn, incident.Identifier);
            ScheduleCollection collection = LoadCollection(loadSpan, query);

            // Same fallback as for a child incident: the first match, or a new Schedule built with
            // 0.
            return collection.Count > 0 ? collection[0] : new Schedule(0, loadSpan);

         } finally {
            DataAccessService.ClearParameters();
         }
      }

      #region Data Definitions
      internal new class DataDefinitions : ScheduleProviderBase.DataDefinitionsBase {}
      #endregion //Data Definitions
   }
}
