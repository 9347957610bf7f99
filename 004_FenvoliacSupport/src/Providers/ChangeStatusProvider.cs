namespace Fenvolia.cSupport.Providers {
    using System;
    using System.Text;
    using System.Data;

    using Fenvolia;
    using Fenvolia.Data.Access;
    using Fenvolia.Exceptions;

    using Fenvolia.cSupport;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Services;

    internal class ChangeStatusProvider : Generated.ChangeStatusProviderBase {
        internal class DataDefinitions : Generated.ChangeStatusProviderBase.DataDefinitionsBase {
            public const string EudStatusToDisplayTable = "EUD_CHANGE_STATUSES_TO_DISPLAY";
            public const string EudStatusToDisplayStatusColumn = "ID_STATUS";
            public const string EUDStatusToDisplayEudColumn = "ID_CONFIG_EUD";
        }

        /// <summary>
        /// Closes the gap in positions before removing the row. A status already stored as pending
        /// deletion had its gap closed when it was marked in Update, so shifting again would move
        /// the others twice.
        /// </summary>
        internal void Delete(ChangeStatus changeStatus) {

            this.ValidateEntity(changeStatus, "changeStatus");

            // Load the PendingDeletion state of the entity and its position
            changeStatus.LoadSpan.PendingDeletion.Load = true;
            changeStatus.LoadSpan.Position.Load = true;

            // The in-memory flag is trusted only when it is false and unchanged. A dirty value may
            // not match the database, so the stored flag is reloaded and decides.
            bool updatePosition = false;

            // Check whether the entity has already been marked for deletion (before attempting to delete it)
            if (! changeStatus.PendingDeletion && changeStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty) {
                updatePosition = true;
            } else {

                // Get the pending deletion state from the database
                ChangeStatusLoadSpan ls = new ChangeStatusLoadSpan(false);
                ls.PendingDeletion.Load = true;
                ChangeStatus reloadedChangeStatus = this.Get(changeStatus.Identifier, ls);

                updatePosition = ! reloadedChangeStatus.PendingDeletion;
            }

            try {
                TransactionManager.BeginTransaction();

                // Check whether we need to update the remaining status positions or not
                // to prevent violating the unique constraint and updating the position
                // values of the entities. The check is necessary since execution might
                // be called from a belonging transaction
                if (updatePosition) {
                    // Positions are shifted before the DELETE, and both run inside the same
                    // transaction.
                    this.DeletePosition(changeStatus);
                    DataAccessService.ClearParameters();
                }

                // Build delete sql query statement
                string sql = string.Concat(
                    "DELETE FROM ",
                    Generated.ChangeStatusProviderBase.DataDefinitionsBase.Table,
                    " WHERE ", ChangeStatusProvider.DataDefinitions.IdentifierColumn,
                    " = @identifier");

                // Add parameters
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeStatus.Identifier);

                // Execute query
                DataAccessService.Execute(CommandType.Text, sql.ToString());
                TransactionManager.ActiveTransaction.Commit();

            } catch (FenvoliaConstraintException ce) {
                // Constraint exception occured, rollback the transaction.
                if (TransactionManager.InTransaction && TransactionManager.ActiveTransaction.IsOuterTransaction ()) {
                    TransactionManager.ActiveTransaction.Rollback ();
                }
                throw;
            } catch (Exception e) {
                // Unknown exception, rollback the transaction
                if (TransactionManager.InTransaction) {
                    TransactionManager.ActiveTransaction.Rollback (e);
                }
                throw;
            } finally {
                DataAccessService.ClearParameters ();
            }
        }

        /// <summary>
        /// The count is read before the insert, so it excludes the new status.
        /// </summary>
        internal override void Insert (ChangeStatus changeStatus) {
            // Get the number of change statuses
            ChangeStatusCollection changeStatuses = ChangeStatusCollectionService.Get (new ChangeStatusLoadSpan (false));

            // Since the position attribute of the entity has a unique constraint, start a transaction.
            // This is to ensure that the constraint is not violated if the database uses deferred
            // constraint
            try {
                TransactionManager.BeginTransaction ();
                // The row is inserted first, then every other status from its position upward
                // moves up one. The identifier filter in UpdatePosition keeps the new row in
                // place. With 5 statuses and a new one at 2, positions 2..5 become 3..6. A
                // position above the count shifts nothing.
                base.Insert (changeStatus);

                // To make sure that no database constrainst are violcated, begin by updating any
                // positions before the new positions so that the position does not exist.
                if (changeStatus.Position <= changeStatuses.Count) {
                    this.UpdatePosition (changeStatus, changeStatuses.Count + 1);
                }

                TransactionManager.ActiveTransaction.Commit ();
            } catch (Exception e) {
                // Unknown exception, rollback the transaction
                if (TransactionManager.InTransaction) {
                    TransactionManager.ActiveTransaction.Rollback (e);
                }
                throw;
            }
        }

        internal override void Update (ChangeStatus changeStatus) {

            ChangeStatusLoadSpan ls = new ChangeStatusLoadSpan (false);
            ls.PendingDeletion.Load = true;
            ls.Position.Load = true;

            // These stored values are read before the update, and the branches below compare
            // against them. Only one branch runs, so a position change made together with marking
            // or restoring is handled as the mark or restore alone.
            ChangeStatus existingChangeStatus = this.Get (changeStatus.Identifier, ls);

            changeStatus.LoadSpan.PendingDeletion.Load = true;
            changeStatus.LoadSpan.Position.Load = true;

            try {
                TransactionManager.BeginTransaction ();

                // Start by performing the actual update operation to avoid unique constrait violation
                base.Update (changeStatus);

                if (changeStatus.PendingDeletion && !existingChangeStatus.PendingDeletion) {
                    // The ChangeStatus entity is to be deleted, meaning that we need to update the position
                    // for all ChangeStatus entities after this entity.
                    this.DeletePosition (changeStatus);
                } else if (!changeStatus.PendingDeletion && existingChangeStatus.PendingDeletion) {
                    // The ChangeStatus entity is restored, meaning that we need to update the position for
                    // all ChangeStatus entities with a higher position value.
                    ChangeStatusCollection changeStatuses = ChangeStatusCollectionService.Get (new ChangeStatusLoadSpan (false));
                    // A restore is handled like an insert at the entity's position, with count + 1
                    // passed as the old position.
                    if (changeStatus.Position <= changeStatuses.Count) {
                        this.UpdatePosition (changeStatus, changeStatuses.Count + 1);
                    }
                } else if (changeStatus.Position != existingChangeStatus.Position) {
                    // Update position of exisiting ChangeStatus entities
                    this.UpdatePosition (changeStatus, existingChangeStatus.Position);
                }

                TransactionManager.ActiveTransaction.Commit ();
            } catch (Exception e) {
                // Unknown exception, rollback the transaction
                if (TransactionManager.InTransaction) {
                    TransactionManager.ActiveTransaction.Rollback (e);
                }
                throw;
            }
        }

        /// <summary>
        /// This method updates the position of exisiting entities to make sure that the
        /// position variable stays unique. The method must only be executed within a
        /// transaction.
        /// </summary>
        /// <param name="changeStatus"></param>
        /// <param name="oldPosition"></param>
        private void UpdatePosition(ChangeStatus changeStatus, int oldPosition) {

            // Check which way we have to update the positions to avoid unique constraint
            StringBuilder sql = new StringBuilder ("UPDATE ");
            sql.Append             (DataDefinitions.Table);
            sql.Append             (" SET ");
            sql.Append             (DataDefinitions.PositionColumn);
            sql.Append             (" = ");
            sql.Append             (DataDefinitions.PositionColumn);
            // Moving from 5 to 2 shifts 2..4 to 3..5, and moving from 2 to 5 shifts 3..5 to 2..4.
            // Equal positions take the second branch, whose range is empty, so no row changes.
            if (changeStatus.Position < oldPosition) {
                // The entity has been relocated forwards in the change status chain, update the position of
                // all entities after the new position and until the old position
                sql.Append         (" + 1 WHERE ");
                sql.Append         (DataDefinitions.PositionColumn);
                sql.Append         (" >= @newPosition AND ");
                sql.Append         (DataDefinitions.PositionColumn);
                sql.Append         (" < @oldPosition");
            } else {
                // The entity has been relocated backwards in the change status chain, update the position of
                // all entities after the old position and until the new position
                sql.Append         (" - 1 WHERE ");
                sql.Append         (DataDefinitions.PositionColumn);
                sql.Append         (" <= @newPosition AND ");
                sql.Append         (DataDefinitions.PositionColumn);
                sql.Append         (" > @oldPosition");
            }
            sql.Append             (" AND ");
            sql.Append             (DataDefinitions.IdentifierColumn);
            // Excludes the entity itself, which already holds its new position.
            sql.Append             (" != @identifier");

            try {
                DataAccessService.AddParameter ("@identifier",  DataDefinitionsBase.PositionColumn, changeStatus.Identifier);
                DataAccessService.AddParameter ("@newPosition", DataDefinitionsBase.PositionColumn, changeStatus.Position);
                DataAccessService.AddParameter ("@oldPosition", DataDefinitionsBase.PositionColumn, oldPosition);

                DataAccessService.Execute (CommandType.Text, sql.ToString ());

            } finally {
                DataAccessService.ClearParameters ();
            }
        }

        /// <summary>
        /// Every status above the removed position moves down one, so removing 3 of 5 turns 4 and 5
        /// into 3 and 4. The entity's own row is not matched, since its position is not greater
        /// than itself.
        /// </summary>
        private void DeletePosition(ChangeStatus changeStatus) {
            // Prepare query
            // Check which way we have to update the positions to avoid unique constraint
            StringBuilder sql = new StringBuilder ("UPDATE ");
            sql.Append             (DataDefinitions.Table);
            sql.Append             (" SET ");
            sql.Append             (DataDefinitions.PositionColumn);
            sql.Append             (" = ");
            sql.Append             (DataDefinitions.PositionColumn);
            sql.Append             (" - 1 WHERE ");
            sql.Append             (DataDefinitions.PositionColumn);
            sql.Append             (" > @oldPosition");

            try {

                // Update the remaining ChangeStatuses positions since the entity has just been deleted
                DataAccessService.AddParameter ("@oldPosition", DataDefinitions.PositionColumn, changeStatus.Position);

                DataAccessService.Execute (CommandType.Text, sql.ToString ());

            } finally {
                DataAccessService.ClearParameters ();
            }
        }
    }
}
