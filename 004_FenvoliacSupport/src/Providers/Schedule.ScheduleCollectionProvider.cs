/*
 * Loads schedule collections through the inherited LoadCollection in three ways: without a filter,
 * with a query the caller supplies, or filtered on schedule type and completion flag. The filtered
 * path puts named parameters on the shared DataAccessService before loading and clears them in a
 * finally block, so they don't carry over to a later call.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
   internal class ScheduleCollectionProvider : ScheduleProviderBase {
      internal ScheduleCollection Get(ScheduleLoadSpan loadSpan) {
      ValidateLoadSpan(loadSpan,"loadSpan");
      return LoadCollection(loadSpan, null);
   }

      /// <summary>
      /// A null query throws before the load span is checked.
      /// </summary>
      internal ScheduleCollection Get(EntityQuery query,ScheduleLoadSpan loadSpan) {
      if (query == null) {
         throw new ArgumentNullException("query");
      }

      ValidateLoadSpan(loadSpan,"loadSpan");

      return LoadCollection(loadSpan,query);
   }

      internal ScheduleCollection GetByScheduleType(ScheduleLoadSpan loadSpan,ScheduleType scheduleType,bool isCompleted) {
         ValidateLoadSpan(loadSpan, "loadSpan");

         EntityQuery query = new EntityQuery();

         try {

            query.CustomWhereCondition = String.Format("{0} = {1}", "SCHEDULE_TYPE", "@scheduleType");
            // The enum is cast to int to give the parameter value.
            DataAccessService.AddParameter("@scheduleType", DataDefinitionsBase.ScheduleTypeColumn, (int)scheduleType);

            // Joined with AND, so a row must match both conditions; the placeholder names must
            // match the names of the parameters added.
            query.CustomWhereCondition += String.Format(" AND {0} = {1}", "SCHEDULE_COMPLETED", "@isCompleted");
            DataAccessService.AddParameter("@isCompleted", DataDefinitionsBase.ScheduleCompletedColumn, isCompleted);

            return LoadCollection(loadSpan, query);

         } finally {
            // Runs even if LoadCollection throws, so no parameters are left behind for the next
            // query.
            DataAccessService.ClearParameters();
         }
      }


      #region Data Definitions
      private class DataDefinitions : ScheduleProvider.DataDefinitions {}
      #endregion //Data Definitions
   }
}
