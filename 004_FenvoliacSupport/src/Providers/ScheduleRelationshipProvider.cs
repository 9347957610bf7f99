/*
 * Deletes one ScheduleRelationship row, matched on its ID column, by binding the entity's
 * identifier as a parameter on the shared DataAccessService and clearing that parameter list
 * afterwards; the nested DataDefinitions exposes the base column definitions to other providers.
 */
#region Using Directives

using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

#endregion

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provider for the <see cref="ScheduleRelationship"/> entity.
    /// </summary>
    internal class ScheduleRelationshipProvider : ScheduleRelationshipProviderBase
    {
        #region Custom Methods

        #region Delete

        /// <summary>
        /// Deletes the provided <see cref="ScheduleRelationship"/> instance.
        /// </summary>
        /// <param name="scheduleRelationship">The <see cref="ScheduleRelationship"/> to delete.</param>
        internal void Delete(ScheduleRelationship scheduleRelationship)
        {
            ValidateEntity(scheduleRelationship, "scheduleRelationship");

            string deleteStatement = "DELETE FROM SCHEDULE_RELATIONSHIPS WHERE ID = @identifier";

            try
            {
                // The parameter reuses the base IdentifierColumn definition, so its name and Int32
                // type match what Load and Update bind for the same @identifier placeholder.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, scheduleRelationship.Identifier);
                DataAccessService.Execute(CommandType.Text, deleteStatement.ToString());
            }
            finally
            {
                // This runs in finally because parameters accumulate on the shared
                // DataAccessService; if Execute throws, a leftover @identifier would otherwise be
                // sent with the next command.
                DataAccessService.ClearParameters();
            }
        }
        #endregion
        #endregion

        #region Nested Classes

        /// <summary>
        /// ScheduleRelationshipCollectionProvider derives its own DataDefinitions from this class,
        /// so both providers resolve to the same table and column definitions.
        /// </summary>
        internal class DataDefinitions : ScheduleRelationshipProviderBase.DataDefinitionsBase
        {
        }
        #endregion
    }
}
