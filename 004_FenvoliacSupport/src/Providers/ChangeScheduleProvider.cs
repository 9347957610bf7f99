/*
 * Deletes a ChangeSchedule row by its identifier, and finds the schedule linked to a Change in one
 * of two ways. One lookup goes through the relationship table, where the change is the child. The
 * other matches the schedule's own change column directly. Each method adds its parameters to the
 * shared DataAccessService and clears them in a finally block. The lookups return the first loaded
 * schedule, or a new ChangeSchedule built from 0 and the load span when nothing matches, so
 * neither lookup returns null.
 */
using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
    internal class ChangeScheduleProvider : ChangeScheduleProviderBase
    {
        internal void Delete(ChangeSchedule changeSchedule)
        {
            ValidateEntity(changeSchedule, "changeSchedule");

            StringBuilder sql = new StringBuilder();
            // The identifier is passed as a parameter and never joined into the SQL text.
            sql.Append("DELETE FROM CHANGE_SCHEDULE WHERE ID = @identifier");

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeSchedule.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Runs even if Execute throws, so later commands do not inherit @identifier.
                DataAccessService.ClearParameters();
            }
        }

        internal class DataDefinitions : DataDefinitionsBase 
        {
        }

        //SCHEDULE FOR CHANGE
        internal ChangeSchedule GetScheduleForChange(ChangeScheduleLoadSpan loadSpan, Change change)
        {
            base.ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery condition = new EntityQuery();
            condition.CustomWhereCondition = string.Format("{0}.{1} = @id_child", "CHANGE_SCHEDULE_RELATIONSHIPS", "ID_CHILD");
            // The join pairs each schedule with the relationship rows whose ID_PARENT equals its
            // ID_CHANGE. A schedule with no such row has a null ID_CHILD, so the WHERE above drops
            // it.
            condition.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}", "CHANGE_SCHEDULE_RELATIONSHIPS", "CHANGE_SCHEDULE", "ID_CHANGE", "ID_PARENT"));

            try
            {
                DataAccessService.AddParameter("@id_child", ChangeScheduleRelationshipProviderBase.DataDefinitionsBase.ChildIdentifierColumn, change.Identifier);

                ChangeScheduleCollection collection = this.LoadCollection(loadSpan, condition);

                // If two relationship rows match, only the first loaded schedule is returned. If
                // none match, a new ChangeSchedule built from 0 and the load span is returned.
                return collection.Count > 0 ? collection[0] : new ChangeSchedule(0, loadSpan);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //SCHEDULE FOR BASE CHANGE
        internal ChangeSchedule GetScheduleForBaseChange(ChangeScheduleLoadSpan loadSpan, Change change)
        {
            base.ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery condition = new EntityQuery();
            // No join here: the change is compared directly with the schedule's own ID_CHANGE
            // column.
            condition.CustomWhereCondition = string.Format("{0}.{1} = @id_parent", "CHANGE_SCHEDULE", "ID_CHANGE");

            try
            {
                DataAccessService.AddParameter("@id_parent", ChangeScheduleProviderBase.DataDefinitionsBase.BaseChangeIdentifierColumn, change.Identifier);

                ChangeScheduleCollection collection = this.LoadCollection(loadSpan, condition);

                // Same fallback as the child lookup: the first match, or a new ChangeSchedule
                // built from 0 and the load span.
                return collection.Count > 0 ? collection[0] : new ChangeSchedule(0, loadSpan);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
    }
}
