/*
 * Deletes, inserts and updates incident status rows while shifting other rows' POSITION values to
 * make room for, or close, the slot of the changed row. Each write runs inside a
 * TransactionManager transaction, so the row change and the position shifts commit or roll back
 * together. UpdatePosition moves the rows lying between an old and a new slot by one, and
 * DeletePosition closes the gap above a removed slot. Delete, Insert and Update choose which of
 * these to call by comparing the entity with what is stored, including whether it is flagged
 * pending deletion.
 */
using System;
using System.Text;
using System.Data;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;



namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// This class can be used to perform operations
    /// on the <see cref="IncidentStatus"/> class.
    /// </summary>
    internal class IncidentStatusProvider : IncidentStatusProviderBase
    {
        internal void Delete(IncidentStatus incidentStatus)
        {
            if (incidentStatus == null)
            {
                throw new ArgumentNullException("incidentStatus");
            }

            ValidateIdentifier(incidentStatus.Identifier);

            // Both fields are needed below: PendingDeletion decides whether positions shift, and
            // Position is the slot that DeletePosition closes.
            incidentStatus.LoadSpan.PendingDeletion.Load = true;
            incidentStatus.LoadSpan.Position.Load = true;

            bool updateRequired = false;
            // An in-memory false that has not been edited is trusted; otherwise the stored
            // PendingDeletion is read back. A row flagged pending deletion through Update has
            // already had its slot closed, so shifting the other rows again would leave a second
            // gap.
            if (incidentStatus.PendingDeletion == false
                && incidentStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
            {
                updateRequired = true;
            }
            else
            {
                IncidentStatusLoadSpan loadSpan = new IncidentStatusLoadSpan(false);
                loadSpan.PendingDeletion.Load = true;
                IncidentStatus currentIncidentStatus = Get(incidentStatus.Identifier, loadSpan);
                updateRequired = (currentIncidentStatus.PendingDeletion == false);
            }

            try
            {
                TransactionManager.BeginTransaction();

                if (updateRequired == true)
                {
                    DeletePosition(incidentStatus);
                    DataAccessService.ClearParameters();
                }

                // The row is deleted whether or not positions were shifted.
                string sql = "DELETE FROM INCIDENT_STATUSES WHERE ID = @identifier";
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentStatus.Identifier);
                DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (FenvoliaConstraintException)
            {
                // A constraint failure rolls back only when the active transaction reports itself
                // as the outer one, and is then rethrown; any other exception rolls back whenever
                // a transaction is active.
                if (TransactionManager.InTransaction == true &&
                    TransactionManager.ActiveTransaction.IsOuterTransaction() == true)
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }
                throw;
            }
            catch (Exception e)
            {
                if (TransactionManager.InTransaction == true)
                {
                    TransactionManager.ActiveTransaction.Rollback(e);
                }
                throw;
            }
            finally
            {
                // Clears parameters on every path so none carry into the next command.
                DataAccessService.ClearParameters();
            }
        }

        internal override void Insert(IncidentStatus incidentStatus)
        {
            // Counted before the insert and before the transaction begins, so the count does not
            // include the new row.
            IncidentStatusCollection existingStatuses = IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(false));

            try
            {
                TransactionManager.BeginTransaction();

                base.Insert(incidentStatus);
                // A position at or below the count lands among existing rows, so it is treated as
                // a move from slot count + 1. For example, with three rows at 1, 2 and 3, a new
                // row at 2 calls UpdatePosition(..., 4), which moves rows 2 and 3 to 3 and 4. A
                // position above the count shifts nothing.
                if (incidentStatus.Position <= existingStatuses.Count)
                {
                    UpdatePosition(incidentStatus, existingStatuses.Count + 1);
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception e)
            {
                if (TransactionManager.InTransaction == true)
                {
                    TransactionManager.ActiveTransaction.Rollback(e);
                }
                throw;
            }
        }

        internal override void Update(IncidentStatus incidentStatus)
        {
            IncidentStatusLoadSpan loadSpan = new IncidentStatusLoadSpan(false);
            loadSpan.PendingDeletion.Load = true;
            loadSpan.Position.Load = true;
            // Read before the write so that the stored PendingDeletion and Position can be
            // compared with the new values.
            IncidentStatus existingStatus = Get(incidentStatus.Identifier, loadSpan);

            incidentStatus.LoadSpan.PendingDeletion.Load = true;
            incidentStatus.LoadSpan.Position.Load = true;

            try
            {
                TransactionManager.BeginTransaction();
                base.Update( incidentStatus );

                // Entering pending deletion closes the row's slot, using the incoming Position
                // rather than the stored one.
                if (incidentStatus.PendingDeletion == true &&
                    existingStatus.PendingDeletion == false)
                {
                    DeletePosition(incidentStatus);
                }
                else if (incidentStatus.PendingDeletion == false &&
                    existingStatus.PendingDeletion == true)
                {
                    // Leaving pending deletion puts the row back into the ordering the same way
                    // Insert does, shifting rows as if it came from slot count + 1.
                    IncidentStatusCollection existingStatuses = IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(false));
                    if (incidentStatus.Position <= existingStatuses.Count)
                    {
                        UpdatePosition(incidentStatus, existingStatuses.Count + 1);
                    }
                }
                else if (incidentStatus.Position != existingStatus.Position) 
                {
                    // Otherwise only a changed Position moves rows, from the stored slot to the
                    // new one.
                    UpdatePosition(incidentStatus, existingStatus.Position);
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception e)
            {
                if (TransactionManager.InTransaction == true)
                {
                    TransactionManager.ActiveTransaction.Rollback(e);
                }
                throw;
            }
        }

        /// <summary>
        /// Shifts the rows between oldPosition and the entity's Position by one, leaving out the
        /// entity itself by ID. Moving up from 5 to 2 adds 1 to the rows at 2, 3 and 4; moving down
        /// from 2 to 5 subtracts 1 from the rows at 3, 4 and 5. When the two positions are equal,
        /// the else range is empty and nothing changes.
        /// </summary>
        private void UpdatePosition(IncidentStatus incidentStatus, int oldPosition)
        {
            StringBuilder sql = new StringBuilder("UPDATE ");
            sql.Append("INCIDENT_STATUSES");
            sql.Append(" SET ");
            sql.Append("POSITION");
            sql.Append(" = ");
            sql.Append("POSITION");

            if (incidentStatus.Position < oldPosition)
            {
                sql.Append(" + 1 WHERE ");
                sql.Append("POSITION");
                sql.Append(" >= @newPosition AND ");
                sql.Append("POSITION");
                sql.Append(" < @oldPosition");
            }
            else
            {
                sql.Append(" - 1 WHERE ");
                sql.Append("POSITION");
                sql.Append(" <= @newPosition AND ");
                sql.Append("POSITION");
                sql.Append(" > @oldPosition");
            }

            sql.Append(" AND ");
            sql.Append("ID");
            sql.Append(" != @identifier");

            // The finally block clears the three parameters even if Execute fails, so none are
            // left for the next command.
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.PositionColumn, incidentStatus.Identifier);
                DataAccessService.AddParameter("@newPosition", DataDefinitionsBase.PositionColumn, incidentStatus.Position);
                DataAccessService.AddParameter("@oldPosition", DataDefinitionsBase.PositionColumn, oldPosition);
                DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Subtracts 1 from every row whose POSITION is above the entity's Position, so a removal
        /// at 3 moves 4 to 3 and 5 to 4. The entity's own row is not above its own slot and is left
        /// unchanged.
        /// </summary>
        private void DeletePosition(IncidentStatus incidentStatus)
        {
            StringBuilder sql = new StringBuilder("UPDATE ");
            sql.Append("INCIDENT_STATUSES");
            sql.Append(" SET ");
            sql.Append("POSITION");
            sql.Append(" = ");
            sql.Append("POSITION");
            sql.Append(" - 1 WHERE ");
            sql.Append("POSITION");
            sql.Append(" > @oldPosition");

            try
            {
                DataAccessService.AddParameter("@oldPosition", DataDefinitionsBase.PositionColumn, incidentStatus.Position);
                DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #region Data Definitions

        /// <summary>
        /// Adds three name constants for the EUD_INCIDENT_STATUSES_TO_DISPLAY table and two of its
        /// columns.
        /// </summary>
        internal class DataDefinitions : IncidentStatusProviderBase.DataDefinitionsBase
        {
            public const string EudStatusToDisplayTable = "EUD_INCIDENT_STATUSES_TO_DISPLAY";
            public const string EudStatusToDisplayStatusColumn = "ID_STATUS";
            public const string EUDStatusToDisplayEudColumn = "ID_CONFIG_EUD";
        }

        #endregion
    }
}
